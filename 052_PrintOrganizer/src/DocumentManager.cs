/*
 * Keeps the single open print set document and runs the file, printing and editing commands
 * against it. New and open build a fresh IPrintSet through CreateNewPrintSet, which hooks the
 * app's message and status handlers. The old set is saved if needed and then closed through
 * ClosePrintSet, which unlocks it, checks it in and unhooks it. The current set, its file spec,
 * the read-only flag, the file lock and the print options are shared state that every command
 * reads, and SetDocumentFspec keeps the window title and status bar in step with them. Long work
 * runs on a BackgroundOperation thread, with inputs and outputs passed through
 * OperationThreadParams or fields and m_isCancelled carrying a cancel request into its loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Print;
using Env = Bentley.Internal.MicroStation.Environment;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    //--------------------------------------------------------------------------------------
    // A Singleton class used to represent the current application document
    //--------------------------------------------------------------------------------------
    internal sealed class DocumentManager
    {
        /// <summary>
        /// The single shared instance; GetInstance creates it on first use, and Close sets it back
        /// to null so the next GetInstance call starts from a fresh object.
        /// </summary>
        static DocumentManager s_this;

        /// <summary>
        /// Spec of the print set file. It is null while the document is untitled (a new set, or one
        /// read from a batch print job file), and that makes the next save ask for a file name.
        /// </summary>
        private FileSpec     m_printSetFspec;
        /// <summary>
        /// True when the document was opened read-only. Saving over its own path is then refused, a
        /// plain save becomes Save As, and SetDocumentFspec reads it to choose the title and status
        /// bar text.
        /// </summary>
        private bool        m_readOnly;
        private string      m_title;
        /// <summary>
        /// Filled by DoPrint just before the publishing thread starts, and read on that thread by
        /// PublishingThreadProc.
        /// </summary>
        private PublishingParams    m_publishingParams;
        /// <summary>
        /// The print set currently shown. A replacement is created and loaded before this is
        /// reassigned, and ClosePrintSet sets it to null.
        /// </summary>
        private IPrintSet           m_psPrintSet;
        /// <summary>
        /// Lock on the open print set file while it is editable and locking is on. It is released
        /// before a save and before closing, and taken again after a save.
        /// </summary>
        private FileLock            m_fileLock;
        /// <summary>
        /// Read once from MS_PRINTORGANIZER_FILELOCKING, default true; when false no lock is taken,
        /// held or tested.
        /// </summary>
        private bool                m_fileLocking;
        /// <summary>
        /// The printer's default output file name, stored with configuration variables already
        /// expanded by the property setter.
        /// </summary>
        private string              m_pltcfgDefaultOutputFilename;
        /// <summary>
        /// Cancel flag shared between CancelPrintSetOperation on the UI side and the conversion
        /// loops on the worker thread; each loop sets it back to false when it acts on it.
        /// </summary>
        private bool                m_isCancelled;

        /// <summary>
        /// Tree nodes gathered by AddToSelectionSet and used by the Range.SelectionSet branches of
        /// delete, rename, style, replace, preview and print. Being a List, it can hold the same
        /// node twice.
        /// </summary>
        List<TreeNode>              m_selectionSet;
        private PrintOptions        m_printOptions; // Applies to a newly created print set, or an existing editable document

        // Events
        public EventHandler    NewDocumentEvent;
        /// <summary>
        /// Raised as soon as OpenDocument has a spec with a Ufs, before any step that can fail.
        /// </summary>
        public EventHandler    OpenDocumentEvent;


        //# Methods
        //----------------------------------------------------------------------------------
        private DocumentManager ()
        {
            // Starts with no print set and no file spec, so the document stays untitled until
            // NewDocument or OpenDocument runs.
            m_printSetFspec  = null;
            m_readOnly      = false;
            m_title         = String.Empty;
            m_psPrintSet     = null;
            m_isCancelled   = false;
            m_selectionSet  = new List<TreeNode> ();
            // Read only here, so changing the configuration variable later has no effect on this
            // instance.
            m_fileLocking   = Utilities.GetConfigVarBoolValue ("MS_PRINTORGANIZER_FILELOCKING", true);
        }

        //----------------------------------------------------------------------------------
        public static DocumentManager GetInstance ()
        {
            // Created lazily on first call rather than at type load.
            if (null == s_this)
                s_this = new DocumentManager ();

            return s_this;
        }

        //----------------------------------------------------------------------------------
        public string               Title                   // Updates the title in AppForm
        {
            get { return m_title; }
            set
                {
                    // Setting the title also pushes it to the main form when one exists, so
                    // SetDocumentFspec only has to assign this property.
                    m_title = value;
                    if (null != App.Form)
                        App.Form.UpdateTitle (m_title);
                }
        }

        //----------------------------------------------------------------------------------
        public string   PltcfgDefaultOutputFilename
        {
            get { return m_pltcfgDefaultOutputFilename;    }
            // ExpandCfgVarNoFmt expands configuration variables on the way in, so the getter
            // always returns the expanded text.
            set { m_pltcfgDefaultOutputFilename = PrintFoundation.ExpandCfgVarNoFmt (value);  }
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemFileNew ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnFileNew ()
        {
            // File New goes straight to NewDocument; its result tells the caller whether a new
            // document replaced the old one.
            return NewDocument ();
        }

        //----------------------------------------------------------------------------------
        public bool NewDocument()
        {
            // Subscribers hear about the new document before the new set exists.
            if (null != NewDocumentEvent)
                NewDocumentEvent (this, new EventArgs ());
                       
            //Create new print set object and ...
            IPrintSet psPrintSet = CreateNewPrintSet ();
            // The new set is built before the old one is touched, so a failure here leaves the
            // current document open and unchanged.
            if (null == psPrintSet)
                return false;

            //... close out old print set
            if (m_psPrintSet != null) 
            {
                //Save old print set if modified
                if (!SaveIfModified ())
                    return false;

                // Reached only after SaveIfModified returned true, meaning the user saved or
                // declined; Cancel returns false above and keeps the old document open.
                ClosePrintSet ();
            }

            // From here the new set is the document. The old one is already closed, so if the
            // printer cannot be set up below, no document remains open.
            m_psPrintSet = psPrintSet;

            if (!SetInitialDocumentPrinter ())
            {
                // Without an initial printer the new set is closed and dropped, leaving
                // m_psPrintSet null.
                m_psPrintSet.Close ();
                m_psPrintSet = null;
                return false;
            }

            // A null spec makes the document untitled, with the default file name in the title;
            // the recent files list is not touched.
            SetDocumentFspec (null, false);
            PopulateAllViews ();
            App.Form.ClearStatusMessages ();
            // Attaching the default print style can itself change the printer through
            // SetDocumentPrinter, so it runs after the initial printer is in place.
            AttachInitialPrintStylesToNewPrintSet ();
            App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);
            m_readOnly = false;
            // Cleared last so that the setup steps above do not count as user edits, and
            // SaveIfModified will not prompt for an untouched new set.
            m_psPrintSet.IsModified = false;
            // A new set has no file, so there is nothing to lock, and print options from the
            // previous document are dropped.
            m_fileLock = null;
            m_printOptions = null;
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemFileOpen ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnFileOpen ()
        {
            // Returns false when the picker is cancelled or the open fails.
            bool     operationSuccessful = false;
            FileSpec filespec;
            MSDocumentAccess msDocumentAccess;

            DialogResult result = FilePicker.PickSingleFile (null,
                                              "LABEL_DialogTitleOpenPrintSetFile",      // Dialog title.
                                              "FPFILTER_DocumentSetFileOpen",           // File type filter text.
                                              null,                                     // Initial file name.
                                              StandardDirectories.WorkingDirectory,     // Initial dir.
                                              App.PrintManager.GetMsPrintDefPathFirstDir (),
                                              LocalizableStrings.LABEL_DefaultPrintSetExt,    // Default extension.
                                              out filespec, out msDocumentAccess);
            
            if (DialogResult.OK == result)
            {
                App.BeginWaitCursor ();
                // Collapses the picker's access to ReadOnly or None. Example: ReadOnly gives
                // openAsReadOnly true; any other access gives false, and OpenDocument may still
                // open read-only because of the file's attribute or another lock.
                Bentley.Internal.MicroStation.MSDocumentAccess onlyReadAccess = msDocumentAccess == MSDocumentAccess.ReadOnly ? MSDocumentAccess.ReadOnly : MSDocumentAccess.None;

                operationSuccessful = OpenDocument (filespec, onlyReadAccess == MSDocumentAccess.ReadOnly);
                // The wait cursor is ended whether OpenDocument succeeds or not.
                App.EndWaitCursor ();
            }

            return operationSuccessful;
        }

        //----------------------------------------------------------------------------------
        private bool CanOpenReadOnlyFile (FileSpec filespec)
        {
            // Asks whether a read-only file should be opened read-only. With
            // MS_PRINTORGANIZER_PROMPT_READONLY set false the prompt is skipped and the answer
            // counts as Yes; only Yes returns true.
            DialogResult result;
            
            if (Utilities.GetConfigVarBoolValue ("MS_PRINTORGANIZER_PROMPT_READONLY", true))
            {
                string message = Utilities.FormatString ("MESSAGE_FileOpenPromptFileIsReadOnly", filespec.Ufs);
                result = MessageBox.Show (message, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
                result = DialogResult.Yes;

            if (DialogResult.Yes == result)
                return true;

            return false;
        }

        //----------------------------------------------------------------------------------
        private bool IsFileReadOnly (FileSpec filespec)
        {
            // Checks the file system read-only attribute of the Hfs path. A null spec, an
            // undefined or empty Hfs and a missing file all count as not read-only.
            if (null == filespec || false == filespec.IsDefinedHfs || 0 == filespec.Hfs.Length)
                return false;

            FileInfo fileInfo = new FileInfo (filespec.Hfs);
            if (fileInfo.Exists && fileInfo.IsReadOnly)
                return true;

            return false;
        }

        //----------------------------------------------------------------------------------
        private bool CanOpenInUseFile (FileSpec filespec)
        {
            // Same pattern as CanOpenReadOnlyFile for a file locked elsewhere, governed by the
            // same MS_PRINTORGANIZER_PROMPT_READONLY variable; with it off the file opens without
            // a question.
            DialogResult result;
            
            if (Utilities.GetConfigVarBoolValue ("MS_PRINTORGANIZER_PROMPT_READONLY", true))
            {
                string message = Utilities.FormatString ("MESSAGE_FileOpenPromptFileBeingUsed", filespec.Ufs);
                result = MessageBox.Show (message, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
                result = DialogResult.Yes;

            if (DialogResult.Yes == result)
                return true;

            return false;
        }
        
        //----------------------------------------------------------------------------------
        private bool IsFileInUse (FileSpec filespec)
        {
            // With locking disabled no file is ever reported in use.
            if (!m_fileLocking)
                return false;

            // No Hfs path or a missing file means there is nothing to test, so the file counts as
            // free.
            if (null == filespec || false == filespec.IsDefinedHfs || 0 == filespec.Hfs.Length)
                return false;

            FileInfo fileInfo = new FileInfo (filespec.Hfs);
            if (!fileInfo.Exists)
                return false;

            bool isFileInUse = false;
            // Tests by trying to take the lock. A lock that cannot be taken means another holder
            // has it; one that can be taken is released at once, so the test leaves no lock
            // behind.
            FileLock fileLock = FileLock.LockFile(filespec);
            if (!fileLock.IsValid)
            {
                isFileInUse = true;
            }
            else
            {
                FileLock.UnlockFile (fileLock);
            }

            return isFileInUse;
        }

        //----------------------------------------------------------------------------------
        public DocumentFileType GetDocumentFileType (FileSpec filespec)
        {
            // Job files are tested first, so a file that passes both tests is read as a batch
            // print job. Unknown makes OpenDocument report the file as unrecognized.
            if (App.PrintManager.IsJobFile (filespec))
                return DocumentFileType.JobFile;
            
            if (App.PrintManager.IsPsetFile (filespec))
                return DocumentFileType.PsetFile;
    
            return DocumentFileType.Unknown;
        }
        
        //----------------------------------------------------------------------------------
        private bool isValidMoniker(MSDocumentMoniker moniker)
        {          
            // A moniker counts as valid when the document manager can resolve it to a document
            // without asking for access. The document is disposed straight away because only its
            // existence matters; a null moniker is invalid.
            if (null != moniker)
            {
                MSDocumentManager docMgr = MSDocumentManager.GetInstance ();
                MSDocument msDocument = docMgr.DocumentFromMoniker (moniker, MSDocumentAccess.None, MSDocumentOpenMode.Default);
                if (null != msDocument)
                {
                    msDocument.Dispose ();
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Classifies one file spec and writes the result into fspecVStruct, a class instance, so
        /// the caller's dictionary entry sees the change. The stored moniker string resolving to
        /// the same name gives ValidnExists, to another name ValidnMoved; otherwise the Ufs
        /// resolving gives ValidnReplaced; else Invalid.
        /// </summary>
        private void FileExistsCheck (FileSpec fspec, FileSpecValidityCheckSturct  fspecVStruct)
        {
            FileSpec fspecTemp = fspec.Clone();

            MSDocumentManager docMgr = MSDocumentManager.GetInstance ();
            MSDocumentMoniker moniker = null;

            // Reset first so each later stage can tell whether an earlier one already decided.
            fspecVStruct.validity = FileSpecValidity.Untested;
             if(fspecTemp.MonikerString != null)
             {
                 // Only attempted when the spec carries a moniker string.
                 moniker = docMgr.CreateDocumentMoniker (fspecTemp.MonikerString, null,  null,  true);
                 if (null != moniker)
                 {
                     PlotBaseMoniker pbMoniker = new PlotBaseMoniker(moniker);
                     string monikerFileName = pbMoniker.GetDisplayName();

                     if (isValidMoniker(moniker))
                     {
                         // Example: when the spec's Ufs differs from the resolved document's
                         // display name, the file is reported moved, and modifiedVal holds that
                         // display name for the caller to write back as the new Ufs.
                         if (fspec.Ufs != monikerFileName)
                         {
                             fspecVStruct.validity = FileSpecValidity.ValidnMoved;
                             fspecVStruct.modifiedVal = monikerFileName;                          
                         }
                         else
                         {
                             fspecVStruct.validity =  FileSpecValidity.ValidnExists;
                         }
                     }
                     // Disposed whether or not the moniker resolved to a document.
                     moniker.Dispose ();
                 }
             }
             
             // Second stage, reached when there is no moniker string or it did not resolve: the
             // Ufs alone is looked up, and a hit is reported as ValidnReplaced with the new
             // moniker string kept for the caller to store.
             if (fspecVStruct.validity == FileSpecValidity.Untested)
             {
                 if(fspecTemp.Ufs != null)
                 {
                     moniker = docMgr.MonikerFromFileName (fspecTemp.Ufs, null, null);
                     if (null != moniker)
                     {
                         if (isValidMoniker(moniker))
                         {                      
                             fspecVStruct.validity =  FileSpecValidity.ValidnReplaced;
                             fspecVStruct.modifiedVal = moniker.GetMonikerString ();
                         }

                         // Disposed whether or not it resolved.
                         moniker.Dispose ();
                     }
                 }
             }
             
            if (fspecVStruct.validity == FileSpecValidity.Untested)
            {
                // Nothing resolved in either stage.
                fspecVStruct.validity = FileSpecValidity.Invalid;
            }
        }

        //----------------------------------------------------------------------------------
        private void RecurseFindPrintSetItems (IFolder folder, IList<IPrintSetItem> printSetItems)
        {
            // Depth-first walk that appends every non-folder item in folder order. Folders are
            // descended into but never added themselves. Example: root [A, F[B, C], D] yields A,
            // B, C, D.
            foreach (IPrintSetItem psItem in folder.Items)
            {
                IFolder psItemFolder = psItem as IFolder;

                if (null != psItemFolder)
                {
                    this.RecurseFindPrintSetItems (psItemFolder, printSetItems);
                }
                else if (null != psItem)
                {
                    printSetItems.Add (psItem);
                }

            }
        }

        private void DoFileSpecValidityCheck (IList<IPrintSetItem> printSetItems)
        {
            // Groups the specs so that each key, as judged by the dictionary's equality for
            // FileSpec, is resolved once however many definitions or properties point at it. Each
            // entry records, for each definition, the property name that holds the spec.
            Dictionary<FileSpec, FileSpecValidityCheckSturct> fileSpecDict = new Dictionary<FileSpec, FileSpecValidityCheckSturct> ();

            
            foreach (IPrintDefinition prtDef in printSetItems)
            {
                IDictionary<string, FileSpec> associatedFSpecs = prtDef.AssociatedFileSpecs;
                foreach (KeyValuePair<string,FileSpec> ag in associatedFSpecs)
                {
                    FileSpecValidityCheckSturct fileCheckStruct;
                    if (!fileSpecDict.TryGetValue (ag.Value, out fileCheckStruct))
                    {
                        fileCheckStruct = new FileSpecValidityCheckSturct ();
                        fileSpecDict.Add (ag.Value, fileCheckStruct);
                    }
                    // The key from AssociatedFileSpecs is the property name; it is later suffixed
                    // with ".Ufs" or ".Moniker" to update just that property.
                    fileCheckStruct.printSetItemsPropertynames.Add (prtDef, ag.Key);
                }
                
            }

            List<String> filesMoved = new List<string>();
            List<String> moniker4MovedFile = new List<string>();
            List<String> replaceFiles = new List<string>();
            List<FileSpecValidityCheckSturct> monikers4ReplacedFiles = new List<FileSpecValidityCheckSturct>();
            
            foreach (KeyValuePair<FileSpec, FileSpecValidityCheckSturct> agPair in fileSpecDict)
            {
                if (agPair.Key.Ufs.StartsWith ("pw:\\\\"))  // only documents under document management are checked
                {
                    // Specs without the prefix above are never tested and stay Untested, so they
                    // cause no dialog and no property change.
                    FileExistsCheck(agPair.Key, agPair.Value);
                    if (agPair.Value.validity == FileSpecValidity.ValidnMoved)
                    {
                        // The parallel lists keep old names and new monikers index-aligned for the
                        // dialog.
                        filesMoved.Add(agPair.Key.Ufs);
                        moniker4MovedFile.Add(agPair.Value.modifiedVal);

                        // Moved files are corrected at once, before any dialog, by writing the new
                        // display name into the Ufs of each referencing property.
                        foreach (KeyValuePair<IPrintSetItem, string> ag in agPair.Value.printSetItemsPropertynames)
                        {
                            ag.Key.SetPropertyValue (ag.Value + ".Ufs", agPair.Value.modifiedVal);
                        }
                    }
                    else if (agPair.Value.validity == FileSpecValidity.ValidnReplaced)
                    {
                        replaceFiles.Add(agPair.Key.Ufs);
                        monikers4ReplacedFiles.Add (agPair.Value);
                    }
                }               
            }

            // The moved-files dialog only reports what was changed; it appears only when
            // IsRunningInMstnGraphicsMode is true, and its result is not read.
            if (filesMoved.Count > 0 && App.IsRunningInMstnGraphicsMode)
            {
                ChangedFilesDlg dlg = new ChangedFilesDlg(filesMoved, moniker4MovedFile) ;
                dlg.ShowDialog ();
            }
            
            if (monikers4ReplacedFiles.Count > 0 )
            {
                // Replaced files need consent: when IsRunningInMstnGraphicsMode is true the dialog
                // must return OK, and otherwise res stays OK so the new monikers are written
                // without asking.
                DialogResult res = DialogResult.OK;
                if (App.IsRunningInMstnGraphicsMode)
                {
                    ReplacedFilesDlg dlg = new ReplacedFilesDlg (replaceFiles);
                    res = dlg.ShowDialog ();
                }
                if (res == DialogResult.OK)
                {
                    foreach (FileSpecValidityCheckSturct aKeypair in monikers4ReplacedFiles)
                    {
                        foreach (KeyValuePair<IPrintSetItem, string> ag in aKeypair.printSetItemsPropertynames)
                        {
                            // Each referencing property receives the moniker string that was found
                            // for its file's Ufs.
                            ag.Key.SetPropertyValue (ag.Value + ".Moniker", aKeypair.modifiedVal);
                        }
                    }
                }
            }
        }

        //----------------------------------------------------------------------------------
        public bool OpenDocument(FileSpec filespec, bool openAsReadOnly)
        {
            // A null spec or one without a Ufs fails at once, before the event is raised.
            if (null == filespec || false == filespec.IsDefinedUfs)
                return false;

            if (null != OpenDocumentEvent)
                OpenDocumentEvent(this, new EventArgs());

            // True when the requested file is the one already open, compared case-insensitively.
            // Example: reopening the same path typed with different case still counts.
            bool replacePrintSetButNotFile = 0 == String.Compare(filespec.Ufs, this.GetDocumentUfs(), true) ? true : false;

            if (replacePrintSetButNotFile && m_fileLocking)
            {
                // This document's own lock on that file is dropped first, so the in-use test below
                // does not find this instance's lock, and the file can be locked again after
                // reading.
                if (!FileLock.IsNullOrInvalid(m_fileLock))
                {
                    FileLock.UnlockFile(m_fileLock);
                    m_fileLock = null;
                }
            }
            
            // Determine if the file is readonly
            bool readOnly = false;

            // The old set is saved or discarded before any work on the new one; Cancel ends the
            // open here with nothing changed.
            if (null != m_psPrintSet && !SaveIfModified ())
                return false;

            IPrintSet psPrintSet = CreateNewPrintSet ();
            if (null == psPrintSet)
                return false;

            // Messages from the old set are muted while the new one loads, and every exit path
            // after this line turns them back on.
            if (null != m_psPrintSet)
                m_psPrintSet.EnableUserMessageEvent = false;

            // The access mode travels on the spec into SearchForHfs, which looks up the file to
            // read.
            filespec.AccessMode = openAsReadOnly ? FileGetMode.ReadOnly : FileGetMode.Update;
            // A failed search for the host file closes psPrintSet and turns user messages back on
            // for the old set.
            if (false == psPrintSet.FileManager.SearchForHfs(filespec))
            {
                if (null != m_psPrintSet)
                    m_psPrintSet.EnableUserMessageEvent = true;
                psPrintSet.Close ();
                return false;
            }

            // The type decides how the file is read: batch print job, print set file, or an error
            // for anything else.
            DocumentFileType docFileType = GetDocumentFileType(filespec);
            bool openSucceeded = true;

            if (DocumentFileType.JobFile == docFileType)
            {                
                IFoundationPreferences fPref = App.PrintManager.GetFoundationPreferences ();
                bool vdMode = fPref.EnableVariableDefinitionMode;
                try
                {
                    // Variable definition mode is switched off and saved for the duration of the
                    // read, then restored and saved again in finally, so the stored preference
                    // ends as it began even when the read throws.
                    fPref.EnableVariableDefinitionMode = false;
                    fPref.Save ();
                    openSucceeded = psPrintSet.ReadBatchPrintJobFile(filespec);
                }
                catch
                {
                    // Any exception from the job file read is treated as a failed open rather than
                    // propagated.
                    openSucceeded = false;
                }
                finally
                {
                    fPref.EnableVariableDefinitionMode = vdMode;
                    fPref.Save ();
                }
            }
            else if (DocumentFileType.PsetFile == docFileType)
            {
                // Check open options
                if (openAsReadOnly)
                {
                    // An explicit read-only request wins. A read-only file, or one locked
                    // elsewhere, is opened read-only without asking when it is the file already
                    // open, otherwise only after the user agrees, and declining aborts the open.
                    readOnly = true;
                }
                else if (IsFileReadOnly(filespec))
                { 
                      if (replacePrintSetButNotFile)
                      {
                          readOnly = true;
                      }
                      else if (CanOpenReadOnlyFile(filespec))
                      {
                          readOnly = true;
                      }
                      else
                      {
                          // If the user declines, psPrintSet is closed and user messages are turned
                          // back on for the old set.
                          if (null != m_psPrintSet)
                              m_psPrintSet.EnableUserMessageEvent = true;
                          psPrintSet.Close ();
                          return false;
                      }
                }
                else if (IsFileInUse(filespec))
                {
                    if (replacePrintSetButNotFile)
                    {
                        readOnly = true;
                    }
                    else if (CanOpenInUseFile(filespec))
                    {
                        readOnly = true;
                    }
                    else
                    {
                        if (null != m_psPrintSet)
                            m_psPrintSet.EnableUserMessageEvent = true;
                        psPrintSet.Close ();
                        return false;
                    }
                }

                // Error messages from the read go to alert boxes only while ReadPrintSetFile runs.
                MessageHandler.GetInstance ().DisplayErrorMessagesInAlertBox = true;
                openSucceeded = psPrintSet.ReadPrintSetFile(filespec);
                MessageHandler.GetInstance ().DisplayErrorMessagesInAlertBox = false;

                // After a good read, file references are checked unless
                // MS_PRINTORGANIZER_PW_FILE_VALIDITY_CHECK is set false; the walk collects every
                // definition in the new set, including those in nested folders.
                if (openSucceeded && Utilities.GetConfigVarBoolValue ("MS_PRINTORGANIZER_PW_FILE_VALIDITY_CHECK", true))
                {
                    List<IPrintSetItem> printSetItems = new List<IPrintSetItem> ();
                    RecurseFindPrintSetItems (psPrintSet, printSetItems);
                    App.BeginWaitCursor ();
                    DoFileSpecValidityCheck (printSetItems);
                }
                
            }
            else
            {
                // Anything that is neither a job file nor a print set file is reported as
                // unrecognized and the open fails.
                MessageHandler msgHandler = MessageHandler.GetInstance();
                IUserMessage message      = Utilities.CreateErrorMessage (false, "MESSAGE_UnrecognizedFile", filespec.Ufs);
                msgHandler.DisplayMessage (message);
                openSucceeded = false;
            }

            if (null != m_psPrintSet)
                m_psPrintSet.EnableUserMessageEvent = true;

            if (!openSucceeded)
            {
                // A failed read discards only the new set; the old set stays open and unchanged.
                psPrintSet.Close ();
                return false;
            }

            // The old set is closed only now, once the new one has loaded; closing also unlocks
            // and checks it in.
            if (null != m_psPrintSet)
                ClosePrintSet ();

            m_psPrintSet = psPrintSet;
            // Going through the property expands configuration variables in the printer's default
            // output file.
            PltcfgDefaultOutputFilename = m_psPrintSet.Printer.DefaultOutputFile;            

            // The file is locked only for an editable print set file with locking on. If the lock
            // cannot be taken, the document still opens, just without m_fileLock.
            if (DocumentFileType.JobFile != docFileType && false == readOnly && m_fileLocking)
            {
                FileLock fileLock = FileLock.LockFile(filespec);
                if (!FileLock.IsNullOrInvalid(fileLock))
                {
                    m_fileLock = fileLock;
                }
            }
            PopulateAllViews ();
            // Set before SetDocumentFspec because that method reads m_readOnly to choose the title
            // and status bar text.
            m_readOnly = readOnly;
            // A job file leaves the document untitled, so the next save asks for a print set file
            // name instead of writing over the job file; only print set files enter the recent
            // files list.
            if (DocumentFileType.JobFile == docFileType)
                SetDocumentFspec (null, false);
            else
                SetDocumentFspec (filespec, true);

            App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);
            SavePrinterInfoInPersistentSettings(m_psPrintSet.Printer);
            
            // Print options set for the previous document do not carry over.
            m_printOptions = null;
            
            // Need to do this since document attributes are not tracked by the print set and because the data model
            // supports only one Default print style and one Printer print style
            AttachDefaultPrintStyleToExistingPrintSet ();
            AttachPrinterPrintStyleToExistingPrintSet ();

            return true;
        }

        //----------------------------------------------------------------------------------
        public bool SaveIfModified()
        {
            // return true if not modified or if the form is not visible.
            if (false == m_psPrintSet.IsModified || false == App.GetInstance ().IsFormVisible)
                return true;

            // The prompt depends on the document. Untitled shows the default file name, read-only
            // shows a fixed message without a name, otherwise the file name with extension. Yes
            // saves and a failed save returns false; No returns true without saving; Cancel
            // returns false, which callers treat as stop.
            string filename, message;
            string filespecString = GetDocumentUfs();
            if (String.IsNullOrEmpty (filespecString))
            {
                filename = GetDefaultDocumentFileName ();
                message = Utilities.FormatString ("MESSAGE_FileSavePromptSaveChanges", filename);
            }
            else if (m_readOnly)
            {
                message = LocalizableStrings.MESSAGE_FileSavePromptSaveChanges2;
            }
            else
            {
                filename = FUTools.GetUfsNameExt(filespecString);
                message = Utilities.FormatString ("MESSAGE_FileSavePromptSaveChanges", filename);
            }
            
            // construct message and show it to the user
            DialogResult result = MessageBox.Show (message, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
                return false;

            // User chose to save changes
            if (result == DialogResult.Yes && !DoFileSave ())
                return false;

            return true;
        }

        //----------------------------------------------------------------------------------
        public bool DoFileSave ()
        {
            // A read-only document cannot be saved in place, so it goes down the Save As path with
            // a null spec.
            if (!m_readOnly)
                return DoSave (GetDocumentFspec ());
            else
                return DoSave (null);
        }

        //----------------------------------------------------------------------------------
        public bool DoSave(FileSpec inputFspec)
        {
            // With no spec or an empty Ufs, the user picks a file, which needs a visible form;
            // otherwise the given spec is used. A save to the current path, compared
            // case-insensitively, is a regular save and is passed on as incrementalSave. Example:
            // C:\A.PSET while c:\a.pset is open counts as regular.
            FileSpec fspec;
            bool regularSave = false;
            IDictionary<string, object> documentProperties = null;
            if (null == inputFspec || String.IsNullOrEmpty(inputFspec.Ufs))
            {
                if (!App.GetInstance().IsFormVisible)
                    return false;

                // Prompt the user for a filespec
                DialogResult result = FilePicker.CreateSingleFile (App.Form,
                                                     "LABEL_DialogTitleSavePrintSetFile",           // Dialog title.
                                                     "FPFILTER_DocumentSetFileSave",                // File type filter text.
                                                     null,                                          // Initial file name.
                                                     StandardDirectories.WorkingDirectory,          // Initial dir.
                                                     App.PrintManager.GetMsPrintDefPathFirstDir (), // Initial msdef dir.
                                                     LocalizableStrings.LABEL_DefaultPrintSetExt,   // Default extension.
                                                     GetDocumentFileName (),                        // Default name.
                                                     out fspec, out documentProperties);
                

                if (result == DialogResult.OK)
                {
                    // A file chosen in the picker is always written in full, even if the user
                    // picked the current file.
                    regularSave = false;
                }
                else
                    return false;
            }
            else
            {
                fspec           = inputFspec;
                regularSave     = (0 == String.Compare(fspec.Ufs, this.GetDocumentUfs(), true)) ? true : false;
            }
            
            if (!SaveDocument(fspec, regularSave))
                return false;
            
            // Saving to a different path checks in the old document while m_printSetFspec still
            // names it; the spec is switched to the new file only afterwards.
            if ( 0 != String.Compare(fspec.Ufs, this.GetDocumentUfs(), true))
                this.CheckInPrintSet ();
            
            // Update the document spec
            SetDocumentFspec (fspec, true);


            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemFileSave ()
        {
            // Save is disabled for a read-only document, while Save As stays enabled.
            return !m_readOnly;
        }

        //----------------------------------------------------------------------------------
        public bool OnFileSave ()
        {
            return DoFileSave ();
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemFileSaveAs ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnFileSaveAs ()
        {
            // Save As always goes through the file picker.
            return DoSave (null);
        }

        //----------------------------------------------------------------------------------
        public bool SaveDocument(FileSpec filespec, bool incrementalSave)
        {
            // A null spec or one without a Ufs cannot be written.
            if (null == filespec || false == filespec.IsDefinedUfs)
                return false;

            // Writing over the file that was opened read-only is refused with an error box;
            // writing a read-only document to some other path is allowed.
            if (m_readOnly && 0 == String.Compare (filespec.Ufs, GetDocumentUfs (), true))
            {
                string errmsg = Utilities.FormatString ("MESSAGE_FileSaveErrorFileOpenedReadOnly", filespec.Ufs);
                MessageBox.Show (errmsg, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Unlock file if it exists
            if (m_fileLocking)
            {
                // This document's own lock is released before the write, and a lock on the target
                // is taken after it.
                if (!FileLock.IsNullOrInvalid(m_fileLock))
                {
                    FileLock.UnlockFile(m_fileLock);
                }
            }

            // incrementalSave is handed straight to WritePrintSetFile.
            bool result = m_psPrintSet.WritePrintSetFile(filespec, incrementalSave);
            
            // A successful write renames the tree root to the set's name, reports the save and
            // makes the document editable.
            if (result)
            {
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                AppListView appListView = AppListView.GetInstance ();

                appTreeView.RootNode.Text = m_psPrintSet.Name;

                MessageHandler msgHandler = MessageHandler.GetInstance ();
                IUserMessage   message    = Utilities.CreateInfoMessage (false, "MESSAGE_DocumentSetSaved", filespec.Ufs);
                msgHandler.DisplayMessage (message);

                m_readOnly = false;
            }

            if (m_fileLocking)
            {
                // Taken on the spec just written whether or not the write succeeded, and it
                // replaces m_fileLock.
                m_fileLock = FileLock.LockFile(filespec);
            }
            
            return result;
        }

        //----------------------------------------------------------------------------------
        public bool CloseDocument()
        {
            App.Logger.trace ("DocumentManager.CloseDocument begin");
            // Closes only when a set is open and SaveIfModified agrees; otherwise it returns false
            // and leaves everything as it was. The views are emptied before the set itself is
            // closed.
            bool result = false;

            if (null != m_psPrintSet && SaveIfModified ())
            {
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                if (null != appTreeView)
                    appTreeView.DeleteContents ();
                
                AppListView appListView = AppListView.GetInstance ();
                if (null != appListView)
                    appListView.DeleteContents();

                ClosePrintSet ();
                result = true;
            }

            App.Logger.trace ("DocumentManager.CloseDocument returning {0}", result);
            return result;
        }

        //----------------------------------------------------------------------------------
        public void Close ()
        {
            // The singleton is cleared whatever CloseDocument returns.
            CloseDocument ();
            s_this = null;
        }

        //----------------------------------------------------------------------------------
        public List<IPrintDefinition>   GetPrintDefinitions (bool selection, object activeView)
        {
            // A selection in the tree view gives the definitions under its target node; a
            // selection in any other view gives the list view's selected definitions; without a
            // selection the whole tree from the root is used.
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppListView appListView = AppListView.GetInstance ();

            if (selection)
            {
                if (activeView is AppTreeView)
                    return appTreeView.GetPrintDefinitions (appTreeView.TargetNode, true);
                
                return appListView.GetPrintDefinitions(true);
            }
            else
            {
                return appTreeView.GetPrintDefinitions (appTreeView.RootNode, true);
            }
        }

        //----------------------------------------------------------------------------------
        // gets the tree node list of all print definitions.
        // If the "Selection" property is true, only those print definitions will be returned that are selected in the form.
        public List<TreeNode>   GetPrintDefinitionTreeNodes (bool selection, bool recurse, object activeView)
        {
            // Follows the same routing as GetPrintDefinitions but collects the tree nodes, and
            // recurse is passed through to the views.
            AppTreeView  appTreeView = AppTreeView.GetInstance ();
            AppListView  appListView = AppListView.GetInstance ();
            List<TreeNode> printDefNodes = new List<TreeNode> ();
            
            if (selection)
            {

                if (activeView is AppTreeView)
                {
                    appTreeView.GetPrintDefinitionNodes (appTreeView.TargetNode, recurse, printDefNodes);
                    return printDefNodes;
                }

                appListView.GetPrintDefinitionTreeNodes (selection, recurse, printDefNodes);
                return printDefNodes;
            }
            else
            {
                appTreeView.GetPrintDefinitionNodes (appTreeView.RootNode, recurse, printDefNodes);
                return printDefNodes;
            }
        }

        //----------------------------------------------------------------------------------
        public List<IPrintDefinition> GetPrintDefinitions (List<TreeNode> nodeList)
        {
            // Concatenates the definitions found under each node, in node order.
            List<IPrintDefinition> printDefList = new List<IPrintDefinition> ();
            List<IPrintDefinition> printDefs;

            foreach (TreeNode aNode in nodeList)
            {
                printDefs = AppTreeView.GetInstance().GetPrintDefinitions (aNode, true);
                if (null != printDefs && printDefs.Count > 0)
                {
                    foreach (IPrintDefinition aPrintdef in printDefs)
                        printDefList.Add(aPrintdef);

                    printDefs.Clear ();
                }
            }

            return printDefList;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemPrinterSetup ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnPrinterSetup ()
        {
            bool retVal = false;
            // The dialog edits a clone, so Cancel leaves the document's printer untouched. A new
            // printer replaces the current one through SetDocumentPrinter; new device info only is
            // copied onto the current printer and the views refreshed.
            IPrinter printerClone = (IPrinter) ((System.ICloneable) m_psPrintSet.Printer).Clone ();
            PrinterSetupDialog printerSetupDialog = new PrinterSetupDialog (printerClone, DialogType.Print);

            printerSetupDialog.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = printerSetupDialog.ShowDialog (App.Form);
            if (DialogResult.OK == result)
            {
                if (printerSetupDialog.IsNewPrinter)
                {
                    SetDocumentPrinter (printerSetupDialog.Printer);
                }
                else if (printerSetupDialog.IsNewDeviceInfo)
                {
                    m_psPrintSet.Printer.SetDeviceInfo (printerSetupDialog.Printer);
                    AppListView.GetInstance ().RedrawAll ();
                    App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);
                }
                retVal = true;
            }

            // The dialog's printer is released on every path, OK or not.
            printerSetupDialog.Printer.Release ();
            return retVal;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemPrintPreview ()
        {
            // In the tree view, enabled when the target node is a print definition or contains
            // one; in the list view, when definitions are selected; in any other view, always
            // enabled.
            object activeView = App.Form.ActiveView;
            bool enable = true;
            if (activeView is AppTreeView)
            {                                           // if a tree view is active, enable if any of printdefs present under the target node
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                TreeNode targetNode = appTreeView.TargetNode;
                if (appTreeView.GetNodeType (targetNode) != PrintSetItemType.PrintDefinition)
                    enable = appTreeView.IsOrContainsAPrintDefinition (targetNode, true);
            }
            else if (activeView is AppListView)
            {
                AppListView appListView = AppListView.GetInstance ();
                if (!appListView.ArePrintDefinitionsSelected ())
                    enable = false;
            }

            return enable;
        }

        //----------------------------------------------------------------------------------
        public bool OnPrintPreview (object activeView)
        {
            // Collects definitions from the active view. Query definitions are first expanded into
            // static ones on a worker thread, the list is numbered for the preview and reset
            // afterwards, and the temporary static definitions are closed at the end.
            List<IPrintDefinition> printDefList = null;
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppListView appListView = AppListView.GetInstance ();
            
            bool succeeded = false;
            m_isCancelled = false;
            if (activeView is AppListView)
            {
                printDefList = appListView.GetPrintDefinitions (appListView.ArePrintDefinitionsSelected () ? true : false);
            }
            else if (activeView is AppTreeView)
            {
                printDefList = appTreeView.GetPrintDefinitions (appTreeView.TargetNode, true);
            }

            if (printDefList.Count <= 0)
                return false;

            // One query definition is enough to send the list through the conversion thread.
            bool Qdefpresent = false;
            foreach (IPrintDefinition pDef in printDefList)
            {
                if (PrintDefinitionType.QueryDefinition == pDef.PrintDefinitionType)
                {
                    Qdefpresent = true;
                    break;
                }
            }
            IList<IPrintDefinition> statDefs = null;
            // Messages are queued from here and flushed at the end, so they appear once the
            // preview is over.
            MessageHandler.GetInstance ().BeginQueue ();
            if (Qdefpresent)
            {
                App.BackgroundOperation = new BackgroundOperation ();
                App.BackgroundOperation.OperationText = Utilities.FormatString ("MESSAGE_ConvertQueryDefsToStatic");
                App.BackgroundOperation.ThreadStart = new ThreadStart (ConvertQueryDefinitionsForPreviewThreadProc);
                // Slot 0 carries the definition list in, and the thread writes the static
                // definitions it built into slot 1. The thread edits the list in slot 0 in place,
                // so printDefList afterwards holds the static definitions where the query ones
                // were.
                App.BackgroundOperation.OperationThreadParams = new object[2];
                App.BackgroundOperation.OperationThreadParams[0] = printDefList;
                App.BackgroundOperation.OperationPrintSet = m_psPrintSet;
                App.BackgroundOperation.OnCancelled = new OperationCancelledDelegate (CancelPrintSetOperation);
                App.BackgroundOperation.CreateForm ();
                App.BackgroundOperation.ShowFormModeless ();
                App.BackgroundOperation.StartOperationThread (true);
                // Read right after StartOperationThread returns, together with the success flag.
                statDefs = (IList<IPrintDefinition>) App.BackgroundOperation.OperationThreadParams[1];
                succeeded = App.BackgroundOperation.WasOperationSuccessful;
                App.BackgroundOperation.CloseForm ();
                App.BackgroundOperation = null;

                // Names are updated on the UI thread once the worker has finished.
                foreach (IPrintDefinition item in statDefs)
                {
                    item.UpdateName ();
                }
            }
            else
                succeeded = true;

            // Example: a list of three definitions gets Sequence 1, 2 and 3 in list order.
            for (int i=  0; i < printDefList.Count; i++)            // prev order is needed for layered prints
                printDefList[i].SetPropertyValue ("Sequence", i + 1);

            // The preview runs only when the conversion succeeded (or was not needed) and
            // something is left to show.
            if (succeeded && printDefList != null && 0 < printDefList.Count)
            {
                PreviewDialog dlg = new PreviewDialog (printDefList);
                dlg.ShowDialog (App.Form);
            }
            else
                succeeded = false;
    
            for (int i=  0; i < printDefList.Count; i++)   
                printDefList[i].SetPropertyValue ("Sequence", 0);                       // after preview, set all to zero so that the print set is clean and gets saved as a normal print set
            
            // Only the definitions the thread created are closed; the original definitions stay in
            // the set.
            if (statDefs != null)
            {
                foreach (IPrintDefinition item in statDefs)
                {
                    item.Close ();
                }
            }

            MessageHandler.GetInstance ().FlushQueue ();
            return succeeded;
        }

        /// <summary>
        /// Runs on the worker thread inside the critical section from EnterMstnCriticalSection.
        /// Each query definition in the shared list is swapped for the static ones built from it,
        /// in place. Example: [Q, A] with Q giving [S1, S2]: Q is removed at 0, S1 inserted at 0
        /// and S2 at 1, i becomes 2, A is skipped, giving [S1, S2, A].
        /// </summary>
        void ConvertQueryDefinitionsForPreviewThreadProc ()
        {
            IPrintSet printSet = App.BackgroundOperation.OperationPrintSet;
            IList<IPrintDefinition> outputDefinitions = new List<IPrintDefinition> ();

            bool succeded = true;
            try
            {
                App.BackgroundOperation.EnterMstnCriticalSection ();
                IList<IPrintDefinition> printDefs = (IList<IPrintDefinition>)App.BackgroundOperation.OperationThreadParams[0];

                // Query definitions are counted first so the progress text can show the current
                // number out of the total.
                int nQDefs = 0;
                int currc = 0;
                foreach (IPrintDefinition item in printDefs)
                {
                    if (PrintDefinitionType.QueryDefinition == item.PrintDefinitionType)
                        ++nQDefs;
                }

                int i = 0;
                while (i < printDefs.Count)
                {
                    // A cancel request stops the loop between definitions and is cleared here so
                    // it does not affect the next operation.
                    if (m_isCancelled)
                    {
                        m_isCancelled = false;
                        succeded = false;
                        break;
                    }

                    IPrintDefinition printDef = printDefs[i];
                    if (PrintDefinitionType.QueryDefinition != printDef.PrintDefinitionType)
                    {
                        ++i;
                        continue;
                    }

                    App.BackgroundOperation.OperationText = Utilities.FormatString ("MESSAGE_ConvertQueryDefsToStatic2", printDef.Name, ++currc, nQDefs);
                    
                    printDefs.RemoveAt (i);
                    IList<IPrintDefinition> newPrintDefs = printSet.CreateCadDefinitionsFromQueryDefinition((IQueryPrintDefinition) printDef, null);
                    
                    // A null result fails the whole operation; the query definition has already
                    // been taken out of the list by then.
                    if (null == newPrintDefs)
                    {
                        succeded = false;
                        break;
                    }
                    foreach (IPrintDefinition newPrintDef in newPrintDefs)
                    {
                        printDefs.Insert(i++, newPrintDef);
                        outputDefinitions.Add (newPrintDef);                
                    }
                }                       
            }
            finally
            {
                // Always leaves the critical section, publishes whatever static definitions were
                // built and signals End, so the waiting UI side gets a result even after an
                // exception.
                App.BackgroundOperation.LeaveMstnCriticalSection ();
                App.BackgroundOperation.OperationThreadParams[1] = outputDefinitions;
                App.BackgroundOperation.End (succeded);
            }

        }

        //----------------------------------------------------------------------------------
        public bool DoPrint (ICollection<IPrintDefinition> printDefinitions, IPrinter printer, Range printRange, SubmittalMethod submitMethod, FileSpec outputFileFspec, FolderSpec outputFolderSpec, bool outputInSourceDirectory, int copies,  
                              bool publishToConnect)
        {
            App.Logger.trace("DocumentManager.DoPrint begin");
            // Nothing to print returns false before any state changes.
            if (null == printDefinitions || printDefinitions.Count <= 0)
                return false;

            // A null printer argument means the print set's own printer.
            IPrinter publisherPrinter = ((null != printer) ? printer : m_psPrintSet.Printer);
            m_publishingParams = new PublishingParams ();

            // Output locations are checked only when the destination is not the screen.
            if (publisherPrinter.Destination != Destination.Screen)
            {
                if (SubmittalMethod.SingleJob == submitMethod)
                {
                    // A single job needs an output file spec. A document-management file without
                    // an Hfs path gets one built, and failing to build it ends the print.
                    m_publishingParams.OutputFspec = outputFileFspec;
                    if (null == outputFileFspec || String.IsNullOrEmpty(outputFileFspec.Ufs))
                        return false;

                    if (FUTools.IsDmsDocument(outputFileFspec.Ufs) && String.IsNullOrEmpty (outputFileFspec.Hfs))
                    {
                        m_psPrintSet.FileManager.BuildAndCreateHfs (outputFileFspec);
                        if (String.IsNullOrEmpty (outputFileFspec.Hfs))
                            return false;
                    }
                }
                else if (SubmittalMethod.SeparateJob == submitMethod)
                {
                    // Separate jobs need an output folder; its Hfs path is built if missing, but
                    // the result is not checked.
                    if (null == outputFolderSpec || String.IsNullOrEmpty(outputFolderSpec.Ufs))
                        return false;
                    
                    if (FUTools.IsDmsDocument(outputFolderSpec.Ufs) && String.IsNullOrEmpty (outputFolderSpec.Hfs))
                    {
                        m_psPrintSet.FileManager.BuildAndCreateHfs (outputFolderSpec);
                    }
                }
            }
            
            bool result = false;

            m_publishingParams.PrintSetFspec = m_printSetFspec;
            m_publishingParams.OutputFolderspec = outputFolderSpec;
            m_publishingParams.OutputInSourceDirectory = outputInSourceDirectory;
            // The print styles available to publishing are gathered again for each print.
            m_publishingParams.AvailablePrintStyles = App.PrintManager.CreatePrintStyleManager ().GetPrintStyles (true, true);           

            // Params.Printer is set only for an explicit printer. Otherwise the local printer
            // variable switches to the set's printer so the auto-open handling below works on it.
            if (null != printer)
                m_publishingParams.Printer = printer;
            else
                printer = m_psPrintSet.Printer;

            // Saved here and restored after publishing, because separate jobs turn auto-open off.
            bool indPrntFileAutoOpenPref = printer.IsAutoOpenPrintFile;
            
            if (SubmittalMethod.SingleJob == submitMethod)
            {
                m_publishingParams.UseSeparateJobs = false;
            }
            else
            {
                printer.IsAutoOpenPrintFile = false;
                m_publishingParams.UseSeparateJobs = true;
            }
            m_publishingParams.NumCopies = copies;

            Dictionary<IPrintDefinition, FileSpec> printDefToFileSpecMap = new Dictionary<IPrintDefinition, FileSpec>(printDefinitions.Count);
            // Dictionary.Add throws on a repeated key and the empty catch drops it, so each
            // definition is published once; the values stay null here.
            foreach (IPrintDefinition item in printDefinitions)
            {
                try
                {
                    printDefToFileSpecMap.Add(item, null);
                }
                catch
                {
                
                }
            }
            m_publishingParams.PrintDefinitions = printDefToFileSpecMap;
            

            // An untitled document uses the default file name in the progress text.
            string documentUfs = GetDocumentUfs();
            if (String.IsNullOrEmpty(documentUfs))
                documentUfs = GetDefaultDocumentFileName();
            
            m_publishingParams.PublishToConnect = publishToConnect;

            MessageHandler.GetInstance().BeginQueue();

            // StartFeature and EndFeature bracket the publishing, with EndFeature in finally so it
            // runs even if the background operation throws.
            IntPtr opHandle = PrintFoundation.StartFeature("Print Organizer Print");
            string opText;
            try
            {
                opText = Utilities.FormatString("MESSAGE_PrintingOperation", Bentley.Print.FUTools.GetUfsNameExt(documentUfs));
                App.BackgroundOperation = new BackgroundOperation ();
                App.BackgroundOperation.OperationText = opText;
                App.BackgroundOperation.OperationPrintSet = m_psPrintSet;
                App.BackgroundOperation.OnCancelled = new OperationCancelledDelegate (CancelPrintSetOperation);

                App.BackgroundOperation.CreateForm ();
                App.BackgroundOperation.ShowFormModeless ();
                App.BackgroundOperation.ThreadStart = new ThreadStart (PublishingThreadProc);
                App.BackgroundOperation.StartOperationThread (true);
                // Read after the publishing thread has called End.
                result = App.BackgroundOperation.WasOperationSuccessful;
                App.BackgroundOperation.CloseForm ();
                App.BackgroundOperation = null;
            }
            finally
            {
                PrintFoundation.EndFeature(opHandle);           
            }

            MessageHandler.GetInstance().FlushQueue();

            // Restores the auto-open setting saved above, whichever submittal method was used.
            printer.IsAutoOpenPrintFile = indPrntFileAutoOpenPref;

            App.Logger.trace("DocumentManager.DoPrint end");
            return result;
        }

        //----------------------------------------------------------------------------------
        private void PublishingThreadProc ()
        {
            // Runs on the worker thread and publishes with the parameters that DoPrint stored in
            // m_publishingParams. End is called in finally, with false when Publish throws.
            App.Logger.trace("DocumentManager.PublishingThreadProc begin");
            bool result = false;
            try
            {
                App.BackgroundOperation.EnterMstnCriticalSection ();
                result = m_psPrintSet.Publish(m_publishingParams);
            }
            finally
            {
                App.BackgroundOperation.LeaveMstnCriticalSection ();
                App.BackgroundOperation.End (result);
            }
            App.Logger.trace("DocumentManager.PublishingThreadProc end");
        }

        //----------------------------------------------------------------------------------
        private void CancelPrintSetOperation ()
        {
            // Cancels the print set attached to the running operation, if there is one, and raises
            // m_isCancelled for the conversion loops.
            if (null != App.BackgroundOperation && null != App.BackgroundOperation.OperationPrintSet)
            {
                App.BackgroundOperation.OperationPrintSet.Cancel ();
            }
            // in this case the operation may spawn more than one individual operations, and each one has its own IPrintSet
            // we need to stop processing the filelist that is involved in the operation. so setting this below
            // statement causes that through cancelled event handler.
            m_isCancelled = true;
        }

        //----------------------------------------------------------------------------------
        public Range GetPrintRange (object activeView)
        {
            // Example: in the tree view, targeting the root gives All and any other target gives
            // Selection. In the list view, selected definitions give Selection, none give All.
            Range printRange;
            if (activeView is AppTreeView)
            {
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                printRange = ((appTreeView.TargetNode == appTreeView.RootNode) ? Range.All : Range.Selection);
            }
            else if (AppListView.GetInstance().ArePrintDefinitionsSelected())
            {
                printRange = Range.Selection;
            }
            else
            {
                printRange = Range.All;
            }

            return printRange;
        }

        //----------------------------------------------------------------------------------
        public FindAndReplaceOption GetFindAndReplaceOption (object activeView)
        {
            // In the tree view find and replace always works on the selection (the target node),
            // even when that node is the root.
            FindAndReplaceOption selOption;
            if (activeView is AppTreeView)
            {
                selOption = FindAndReplaceOption.Selection;
            }
            else if (AppListView.GetInstance().ArePrintDefinitionsSelected())
            {
                selOption = FindAndReplaceOption.Selection;
            }
            else
            {
                selOption = FindAndReplaceOption.All;
            }

            return selOption;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdatePrintingItems ()
        {
            // Print and Create PDF are enabled only when the tree holds at least one print
            // definition anywhere below the root.
            ICollection<IPrintDefinition> printDefinitions = null;

            // Populate printDefinitions list from the root node of the app tree view
            AppTreeView appTreeView = AppTreeView.GetInstance ();

            printDefinitions = appTreeView.GetPrintDefinitions (appTreeView.RootNode, true);
           
            if (printDefinitions.Count <= 0)
            {
                return false;
            }

            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemPrint ()
        {
            return OnUpdatePrintingItems();
        }

        //----------------------------------------------------------------------------------
        public bool OnPrint (object activeView, string outputFileFullPath)
        {
            bool result = false;

            // A null printer makes the dialog work with the document's own printer.
            AppPrintDialog printDialog = new AppPrintDialog(null, DialogType.Print);

            printDialog.StartPosition = FormStartPosition.CenterParent;
            printDialog.PrintRange    = GetPrintRange (activeView);
            DialogResult dialogResult = printDialog.ShowDialog (App.Form);

            if (dialogResult == DialogResult.OK)
            {               
                // A name expression from the dialog replaces the set's output file name expression
                // before the definitions are gathered.
                OutputFileNameExpression outNameEx = printDialog.OutputFileNameExpression;
                if (null != outNameEx)
                    m_psPrintSet.OutputFileNameExpression = outNameEx;

                // Range.Selection from the dialog restricts printing to the active view's
                // selection.
                ICollection<IPrintDefinition> printDefinitions = GetPrintDefinitions (Range.Selection == printDialog.PrintRange, activeView);

                result = DoPrint (printDefinitions, null, printDialog.PrintRange, printDialog.SubmittalMethod, new FileSpec(printDialog.OutputFileFspec), new FolderSpec(printDialog.OutputFolderSpec), printDialog.UseSourceDestination, printDialog.Copies, printDialog.PublishToConnect);
            }
            else if ( null != printDialog.OutputFileFspec && FUTools.IsDmsDocument (printDialog.OutputFileFspec.Ufs) && !String.IsNullOrEmpty (printDialog.OutputFileFspec.Ufs))
            {
                // When the dialog is cancelled but leaves a document-management output spec, that
                // document is resolved (moniker string first, else Ufs), opened for write, checked
                // in and deleted.
                FileSpec     localCopyFspec = new FileSpec(printDialog.OutputFileFspec);     // we need to make a local copy of the fspec here to avoid throwing exceptions at its const property
                MSDocumentManager docMgr = MSDocumentManager.GetInstance ();
                MSDocumentMoniker moniker = null;
                MSDocument msDocument = null;
                
                if ( null != localCopyFspec.MonikerString)
                    moniker = docMgr.CreateDocumentMoniker (localCopyFspec.MonikerString, null, null, true);
                else if (null != localCopyFspec.Ufs)
                   moniker = docMgr.MonikerFromFileName (localCopyFspec.Ufs, null, null);

                if ( null != moniker)
                {
                    msDocument = docMgr.DocumentFromMoniker (moniker, Bentley.Internal.MicroStation.MSDocumentAccess.None, 
                        Bentley.Internal.MicroStation.MSDocumentOpenMode.Write);
                    if (null != msDocument)
                    {
                        msDocument.Put (MSDocumentPutMode.CheckIn);
                        msDocument.Delete (MSDocumentDeleteOptions.None);
                        msDocument.Dispose ();                        
                    }
                    moniker.Dispose (); 
                }                
            }

            return result;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemCreatePDF ()
        {
            return OnUpdatePrintingItems();
        }

        //----------------------------------------------------------------------------------
        private IPrinter GetPdfPrinter ()
        {
            // Tries the pltcfg stored under "PrefCreatePdfPltcfg" first. A full Hfs path is used
            // as is; anything else is searched for on MS_PLTCFG_PATH. It is kept only if it
            // initializes and uses the PDF driver; otherwise it is released and the user picks a
            // file with a PDF filter. Returns null when nothing was picked.
            IPrinter pdfPrinter = null;

            // Try to open with MRU pltcfg
            PersistentSettings persistentSettings = App.GetInstance().PersistentSettings;
            string mruPath = persistentSettings.GetStringValue ("PrefCreatePdfPltcfg", "");

            bool pdfPrinterFound = false;
            bool mustPickPrintFile = true;
            string pltcfgFilespecString;

            if (!String.IsNullOrEmpty(mruPath))
            {
                if (FUTools.IsFullHfs (mruPath))
                {
                    pltcfgFilespecString = mruPath;
                    pdfPrinterFound = true;
                }
                else
                {
                    string searchPath = Env.ExpandVariable ("MS_PLTCFG_PATH");
                    pltcfgFilespecString = FUTools.SearchUfs (mruPath, searchPath, null, null);
                    if (!String.IsNullOrEmpty(pltcfgFilespecString))
                    {
                        pltcfgFilespecString = FUTools.FindFullHfs (pltcfgFilespecString);
                        pdfPrinterFound = true;
                    }
                }

                if (pdfPrinterFound)
                {
                    // Check to see if it's a valid pltcfg file
                    FileSpec pltcfgFilespec = new FileSpec (pltcfgFilespecString, true);
                    pdfPrinter = App.PrintManager.CreatePrinter ();

                    // Both tests must pass: initialization from the file and the PDF driver.
                    if (pdfPrinter.InitializeFromPrncfgFile (pltcfgFilespec) &&
                        pdfPrinter.Driver == PrinterDriver.Pdf)
                    {
                        // It's a valid PDF pltcfg.  No more querying
                        mustPickPrintFile = false;
                    }
                    else
                    {
                        // Not a valid pltcfg.  Allow us to requery
                        pdfPrinter.Release();
                        pdfPrinter = null;
                        mustPickPrintFile = true;
                    }
                }
            }

            // Allow user to select printer
            if (mustPickPrintFile)
            {
                FileSpec pltcfgFilespec = Utilities.PickPltcfgFile (App.Form, null, PltcfgTypeFilter.Pdf, true);
                if ( null != pltcfgFilespec)
                {
                    pdfPrinter = App.PrintManager.CreatePrinter ();
                    // Callers test IsInitialized, so a picked file that fails to initialize is
                    // caught there.
                    pdfPrinter.InitializeFromPrncfgFile (pltcfgFilespec);
                }
            }

            // Set the printer's print style
            if (null != pdfPrinter && pdfPrinter.IsInitialized)
                pdfPrinter.PrintStyle = Utilities.GetPrinterPrintStyle (pdfPrinter);

            // The print style is set only on a printer that initialized.
            return pdfPrinter;
        }

        //----------------------------------------------------------------------------------
        public bool OnCreatePDF (object activeView, string outputFileFullPath)
        {
            // When the set's printer already uses the PDF driver, tempPrinter stays null and the
            // dialog receives null; otherwise a PDF printer is found or picked, and the command
            // ends with false if none initializes.
            bool result = false;
            IPrinter tempPrinter = null;
            if (PrinterDriver.Pdf != m_psPrintSet.Printer.Driver)
            {
                tempPrinter = GetPdfPrinter ();
                if (null == tempPrinter || false == tempPrinter.IsInitialized)
                    return false;
            }
            AppPrintDialog printDialog = new AppPrintDialog(tempPrinter, DialogType.CreatePDF);
            printDialog.StartPosition = FormStartPosition.CenterParent;
            // Printer setup is hidden in this dialog, since the printer is fixed to a PDF one
            // here.
            printDialog.ShowPrinterSetup  = false;
            printDialog.PrintRange = GetPrintRange (activeView);            
            DialogResult dialogResult = printDialog.ShowDialog (App.Form);

            if (dialogResult == DialogResult.OK)
            {
                OutputFileNameExpression outNameEx = printDialog.OutputFileNameExpression;
                if (null != outNameEx)
                    m_psPrintSet.OutputFileNameExpression = outNameEx;

               
                
            ICollection<IPrintDefinition> printDefinitions = GetPrintDefinitions (Range.Selection == printDialog.PrintRange, activeView);
            
                // Set when an output file spec has a Ufs but no Hfs path could be built; printing
                // is then skipped and the result stays false. A folder spec without an Hfs path
                // does not stop the print.
                bool regenerateCache = false;
                if (null != printDialog.OutputFileFspec)
                {
                    if (!String.IsNullOrEmpty(printDialog.OutputFileFspec.Ufs))
                    {
                        FileSpec locOutputFSpec = printDialog.OutputFileFspec;

                        m_psPrintSet.FileManager.BuildAndCreateHfs (locOutputFSpec);
                        if (!String.IsNullOrEmpty(locOutputFSpec.Hfs))
                             printDialog.OutputFileFspec.Hfs = locOutputFSpec.Hfs;
                        else
                            regenerateCache = true;
                    }
                }
                else if (null != printDialog.OutputFolderSpec)
                {
                    if (!String.IsNullOrEmpty(printDialog.OutputFolderSpec.Ufs))
                    {
                        FolderSpec locOutputFolderSpec = printDialog.OutputFolderSpec;

                        m_psPrintSet.FileManager.BuildAndCreateHfs (locOutputFolderSpec);
                        if (!String.IsNullOrEmpty(locOutputFolderSpec.Hfs))
                            printDialog.OutputFolderSpec.Hfs = locOutputFolderSpec.Hfs;
                    }
                }

                if (!regenerateCache)
                    result = DoPrint (printDefinitions, printDialog.Printer, printDialog.PrintRange, printDialog.SubmittalMethod, 
                                new FileSpec(printDialog.OutputFileFspec), new FolderSpec(printDialog.OutputFolderSpec), printDialog.UseSourceDestination, 
                                printDialog.Copies, printDialog.PublishToConnect);
            }
            // The temporary printer is released only when it was created and initialized.
            if (null != tempPrinter && tempPrinter.IsInitialized)
            {
                tempPrinter.Release ();
            }
            return result;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemEditPrintDefName ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnEditPrintDefName ()
        {
            // The dialog is always disposed, and the method returns true even when it was
            // cancelled.
            NameExpressionDialog dialog = new NameExpressionDialog(NameExpressionDialogMode.PrintDefinitionName, null);

            dialog.StartPosition = FormStartPosition.CenterParent;
                        
            DialogResult result = dialog.ShowDialog (App.Form);
            if (DialogResult.OK == result)
            {
                BaseExpression nameExpression = dialog.NameExpression;
                if (null != nameExpression)
                    m_psPrintSet.PrintDefNameExpression = nameExpression as PrintDefNameExpression;
            }
            dialog.Dispose ();
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemEditOutputFileNames ()
        {
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnEditOutputFileNames ()
        {
            // The dialog is given the current printer so the output name can be worked out against
            // it.
            NameExpressionDialog dialog = new NameExpressionDialog(NameExpressionDialogMode.OutputFileName, null);

            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.CurrentPrinter = m_psPrintSet.Printer;
                                    
            DialogResult result = dialog.ShowDialog (App.Form);
            if (DialogResult.OK == result)
            {
                BaseExpression nameExpression = dialog.NameExpression;
                if (null != nameExpression)
                    m_psPrintSet.OutputFileNameExpression = nameExpression as OutputFileNameExpression;
            }
            dialog.Dispose ();
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnEditPreferences ()
        {
            // Opens the preferences dialog modally and always reports success.
            PrintOrganizerPreferences pref = new PrintOrganizerPreferences();

            pref.ShowDialog (App.Form);
            return true;
        }

        //----------------------------------------------------------------------------------
        public bool OnUpdateItemFindReplace ()
        {
            // Find and replace is enabled only while the list view shows at least one item.
            if (0 < AppListView.GetInstance().Items.Count)
                return true;

            return false;
        }

        //----------------------------------------------------------------------------------
        public bool OnEditFindReplace (object activeView)
        {
            // Cancel returns false. Otherwise the option chosen in the dialog, not the one it
            // started with, decides whether only the selection is searched.
            DialogResult result = DialogResult.Cancel;
            FindReplaceDialog dlg = new FindReplaceDialog ();
            
            dlg.SelectionOption = GetFindAndReplaceOption (activeView);

            result = dlg.ShowDialog (App.Form);
            if (DialogResult.OK != result)
                return false;

            List<IPrintDefinition> printDefList = null;
            FindAndReplaceOption selOpt = dlg.SelectionOption;
            printDefList = GetPrintDefinitions (FindAndReplaceOption.Selection == selOpt, activeView);
                        
            if (printDefList !=null)
            {
                int noOfReplacements = 0;
                
                // Replacements are counted across every chosen definition, and the count is
                // reported even when it is zero.
                foreach (IPrintDefinition aPrintdef in printDefList)
                    noOfReplacements += aPrintdef.ReplaceStringInAllFspecs(dlg.FindString, dlg.ReplaceString);

                MessageHandler msgHandler = MessageHandler.GetInstance ();
                IUserMessage   message    = Utilities.CreateInfoMessage (true, "MESSAGE_FindAndReplaceConfirmation", noOfReplacements.ToString());
                msgHandler.DisplayMessage (message);
              
                // Only after changes are the views redrawn. In the tree view each definition under
                // the target node is redrawn in the list if it is listed; in the list view the
                // selection or everything is redrawn.
                if (noOfReplacements > 0)
                {
                    AppListView appListView = AppListView.GetInstance ();
                    if (activeView is AppTreeView)
                    {
                        AppTreeView appTreeView = AppTreeView.GetInstance ();
                        List<TreeNode> selNode = new List<TreeNode> ();
                        appTreeView.GetPrintDefinitionNodes(appTreeView.TargetNode, true, selNode);
                        foreach (TreeNode aTn in selNode)
                        {
                            TreeNodeData tndAgnt = appTreeView.GetNodeData (aTn);
                            ListViewItem lvItm = appListView.FindItem (tndAgnt.NodeId);
                            if (null != lvItm)
                                appListView.RedrawItem (lvItm.Index);
                        }
                        
                    }
                    else
                    {
                        if (selOpt == FindAndReplaceOption.Selection)
                            appListView.RedrawSelection ();
                        else
                            appListView.RedrawAll ();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the number of replacements made. A null or empty node list, or an empty from or
        /// to string, returns 0 without any message.
        /// </summary>
        public int ReplaceStringInPrintdefs (List<TreeNode> nodeList, string fromStr, string toStr)
        {
            if (null ==  nodeList || 0 == nodeList.Count || String.IsNullOrEmpty (fromStr) || String.IsNullOrEmpty (toStr))
                return 0;

            AppTreeView appTreeView = AppTreeView.GetInstance ();
            int noOfReplacements = 0;
         
            foreach (TreeNode aTN in nodeList)
            {
                List<TreeNode> selNode = new List<TreeNode> ();
                // Collects every definition node under aTN, including nested folders.
                appTreeView.GetPrintDefinitionNodes(aTN, true, selNode);

                if (0 < selNode.Count)
                {
                    foreach (TreeNode aTnAgnt in selNode)
                    {
                        TreeNodeData tndAgnt = appTreeView.GetNodeData (aTnAgnt);
                        IPrintDefinition item = (IPrintDefinition)tndAgnt.PrintSetItem;
                        noOfReplacements += item.ReplaceStringInAllFspecs(fromStr, toStr);                       
                    }

                    // The count is cumulative across nodes, so after the first replacement every
                    // later node's list items are redrawn too.
                    if (noOfReplacements > 0)
                    {
                        AppListView appListView = AppListView.GetInstance ();

                        foreach (TreeNode aTnAgnt in selNode)
                        {    
                            TreeNodeData tndAgnt = appTreeView.GetNodeData (aTnAgnt);
                            ListViewItem lvItm = appListView.FindItem (tndAgnt.NodeId);
                            if (null != lvItm)
                                appListView.RedrawItem (lvItm.Index);
                        }
                    }
                }
            }

            MessageHandler msgHandler = MessageHandler.GetInstance ();
            // The confirmation is shown once for all nodes, with the form's visibility passed as
            // its first argument.
            IUserMessage   message    = Utilities.CreateInfoMessage (App.GetInstance().IsFormVisible, "MESSAGE_FindAndReplaceConfirmation", noOfReplacements.ToString());
            msgHandler.DisplayMessage (message);

            return noOfReplacements;
        }

        //----------------------------------------------------------------------------------
        public bool OnApplyPrintStyle (object activeView)
        {
            // Cancel returns false; OK applies both the global and the data sections of the chosen
            // style.
            ApplyPrintStyleDialog dialog = new ApplyPrintStyleDialog ();

            dialog.StartPosition = FormStartPosition.CenterParent;

            DialogResult result = dialog.ShowDialog (App.Form);

            if (DialogResult.OK != result)
                return false;

            return ApplyPrintStyle (dialog.SelectedPrintStyle, true, true, activeView);
        }

        //----------------------------------------------------------------------------------
        public bool ApplyPrintStyle (IPrintStyle printStyle, bool applyGlobalSection, bool applyDataSections, object activeView)
        {
            // A null or empty style, or a request for neither section, returns false without a
            // message.
            bool ok = false;
            if (null == printStyle || printStyle.IsEmpty)
                return false;

            if (!applyGlobalSection && !applyDataSections)
                return false;

            // Apply the global section of the print style to the print set
            if (applyGlobalSection && printStyle.SectionExists (PrintStyleSectionType.Global))
            {
                // The global section may change the printer. A pltcfg whose Ufs differs from the
                // current one (ignoring case) builds a new printer; otherwise only a differing
                // system printer name is updated.
                IGlobalPrintStyleSection globalPrintStyleSection = (IGlobalPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.Global);

                IPrinter printer = null;
                bool machineChanged = false;

                // Create the printer
                if (globalPrintStyleSection.IsPrncfgFilePathDefined)
                {
                    FileSpec pltcfgFspec = new FileSpec(globalPrintStyleSection.PrncfgFilePath);
                    FileSpec currentPltcfgFspec = m_psPrintSet.Printer.PrncfgFspec;
                    if (0 != String.Compare(pltcfgFspec.Ufs, currentPltcfgFspec.Ufs, true))
                    {
                        // If the pltcfg is under dms control, then fetch it read-only.
                        if (FUTools.IsDmsDocument(pltcfgFspec.Ufs))
                        {
                    	    // A document-management pltcfg is fetched read-only to an Hfs path
                    	    // before the printer is built from it.
                    	    pltcfgFspec.AccessMode = FileGetMode.ReadOnly;
                            m_psPrintSet.FileManager.SearchForHfs(pltcfgFspec);
                        }
                        printer = Utilities.CreatePrinterFromPltcfgFspec (pltcfgFspec);
                    }
                }

                // Initialize the new printer
                if (null != printer)
                {
                    if (globalPrintStyleSection.IsPrinterNameDefined && printer.IsSystemPrinter)
                    {
                        printer.SystemPrinterName = globalPrintStyleSection.PrinterName;
                    }
                    // SetDocumentPrinter redraws the views and saves the printer settings, and the
                    // local reference is released after.
                    SetDocumentPrinter (printer);
                    printer.Release ();
                    machineChanged = true;
                }
                else if (globalPrintStyleSection.IsPrinterNameDefined && m_psPrintSet.Printer.IsSystemPrinter && 0 != String.Compare (m_psPrintSet.Printer.SystemPrinterName, globalPrintStyleSection.PrinterName, true))
                {
                    m_psPrintSet.Printer.SystemPrinterName = globalPrintStyleSection.PrinterName;
                    machineChanged = true;
                }
                if (machineChanged)
                    App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);
                // Once the global section has been handled ok is true, even when nothing changed.
                ok = true;
            }

            // Apply the document section of the print style to all definitions
            if (applyDataSections && null != activeView)
            {
                // Data sections are applied by whichever view is active, and its result replaces
                // ok. With no active view only the global result counts.
                if (activeView is AppTreeView)
                {
                    ok = AppTreeView.GetInstance().ApplyPrintStyle (printStyle);
                }
                else if (activeView is AppListView)
                {
                    ok = AppListView.GetInstance ().ApplyPrintStyle (printStyle);
                }
            }
            // The applied message appears whatever ok is.
            MessageHandler msgHandler = MessageHandler.GetInstance ();
            IUserMessage   message    = Utilities.CreateInfoMessage (false, "MESSAGE_PrintStyleApplied", printStyle.Name);
            msgHandler.DisplayMessage (message);

            return ok;
        }

        //----------------------------------------------------------------------------------
        public bool OnConvertToStatic (object activeView)
        {
            // Replaces the selected query definitions with static ones built on a worker thread,
            // then swaps the tree nodes and folder items and restores a selection.
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppListView appListView = AppListView.GetInstance ();
            
            // Determine which view is active
            bool treeViewActive = (activeView is AppTreeView);
            TreeNode 
                convertedItemsParent = null;
            // Select convertedItemsParent based on what is currently selected
            List<TreeNode> conn = new List<TreeNode> ();
            // Records, before anything changes, which nodes are selected and which parent they
            // hang from, so the selection can be rebuilt afterwards.
            GetPreConversionSelectionInfo(treeViewActive, ref convertedItemsParent, conn);

            // Get a list of tree nodes for all print definitions (query or cad)
            IList<TreeNode> printDefNodes = GetPrintDefinitionTreeNodes(true, true, activeView);
            
            if (null == printDefNodes)
                return false;

            // Determine which print set items are query defs to be processed.
            IList<TreeNode> qdefNodes = new List<TreeNode> ();
            // Only nodes whose item is an IQueryPrintDefinition are converted; static definitions
            // in the selection are left alone.
            foreach (TreeNode aNode in printDefNodes)
            {
                TreeNodeData tnd = appTreeView.GetNodeData (aNode);
                if (null != tnd && null != tnd.PrintSetItem && tnd.PrintSetItem is IQueryPrintDefinition)
                    qdefNodes.Add (aNode);
            }
            
            // Return if no print definitions need to be processed.  Else, show the please wait msg.
            if (0 >= qdefNodes.Count)
                return false;

            // Messages are queued from here and flushed on both the failure and success paths.
            MessageHandler.GetInstance ().BeginQueue ();
            
            App.BackgroundOperation = new BackgroundOperation ();
            App.BackgroundOperation.OperationText = Utilities.FormatString ("MESSAGE_ConvertQueryDefsToStatic");
            App.BackgroundOperation.ThreadStart = new ThreadStart (ConvertQueryDefsInPrintSetThreadProc);
            App.BackgroundOperation.OperationThreadParams = new object[2];
            // Slot 0 carries the query nodes to the worker thread.
            App.BackgroundOperation.OperationThreadParams[0] = qdefNodes;
            App.BackgroundOperation.OperationPrintSet = m_psPrintSet;            
            App.BackgroundOperation.OnCancelled = new OperationCancelledDelegate (CancelPrintSetOperation);
            App.BackgroundOperation.CreateForm ();
            App.BackgroundOperation.ShowFormModeless ();
            App.BackgroundOperation.StartOperationThread (true);
            bool succeeded = App.BackgroundOperation.WasOperationSuccessful;
            // Slot 1 holds a dictionary from each query node to the static definitions built for
            // it.
            Dictionary <TreeNode, IList<IPrintDefinition>> qdefToStatics = App.BackgroundOperation.OperationThreadParams[1] as Dictionary <TreeNode, IList<IPrintDefinition>>;
            App.BackgroundOperation.CloseForm();
            App.BackgroundOperation = null;

            // On failure or cancel the tree is left unchanged and the static definitions already
            // built are closed.
            if (!succeeded || null == qdefToStatics)
            {
                MessageHandler.GetInstance ().FlushQueue ();
                if (null != qdefToStatics)
                {    
                    foreach (KeyValuePair<TreeNode, IList<IPrintDefinition>> agPair in qdefToStatics)
                    {
                        if ( null == agPair.Value)
                            break;
                        
                        foreach ( IPrintDefinition qdef in agPair.Value) // close the print definitions that were created
                        {
                            if (null != qdef)
                                qdef.Close();
                        }
                    }                    
                }

                return false;
            }


            // Success!  Now we need to update the tree with the new static print defs
            bool treeChanged = false;
            // Each query definition is replaced in place. Example: a query at folder index 2 and
            // tree index 2 yielding S1 and S2 has its node deleted and is closed, then S1 goes in
            // at 2 and S2 at 3 in both folder and tree. A folder index outside the list appends
            // instead.
            foreach (KeyValuePair<TreeNode, IList<IPrintDefinition> > agPair in qdefToStatics)
            {
                try
                {
                    IList<IPrintDefinition> staticDefs = agPair.Value;
                    // A null or empty conversion result leaves that query definition where it is.
                    if (null == staticDefs || 0 >= staticDefs.Count)
                        continue;

                    TreeNode qdefNode = agPair.Key;
                    IPrintSetItem qdef = appTreeView.GetNodeData(qdefNode).PrintSetItem;

                    TreeNode parent = qdefNode.Parent;
                    IFolder folder = qdef.ParentFolder;

                    int j = parent.Nodes.IndexOf(qdefNode);
                    int i = folder.Items.IndexOf (qdef);

                    appTreeView.DeleteNode (qdefNode);
                    ((IPrintDefinition)qdef).Close ();

                    foreach (IPrintDefinition item in staticDefs)
                    {
                        if (0 > i || i >= folder.Items.Count)
                            folder.Items.Add (item);
                        else
                            folder.Items.Insert( i, item);
                        ++i;
                        item.UpdateName ();
                        TreeNode staticDefNode = appTreeView.CreatePrintSetItemNode (item.Name, item);

                        // In the tree view, the first static node created under the parent of the
                        // selected node replaces the selection held in conn, so that node is
                        // selected afterwards. In the list view every new static node is added to
                        // the nodes to select.
                        if (treeViewActive)
                        {
                            if (!treeChanged && parent == convertedItemsParent)
                            {
                                conn.Clear ();
                                conn.Add (staticDefNode);
                                treeChanged = true;
                            }
                        }
                        else
                        {
                            conn.Add (staticDefNode);
                        }
                        appTreeView.InsertPrintSetItemNode (staticDefNode, parent, j++, false, false, false);
                    }
                }
                catch
                {
                    // A failure on one entry makes the result false, but the remaining entries are
                    // still processed.
                    succeeded = false;
                }
            }

            // Select the converted defs.  If the convertedItemsParent node is not in the selection set, then
            // the active view will be tree view.  In that case, we need to bypass the SelectDefsInAppListView()
            SelectConvertedNodes(treeViewActive, convertedItemsParent, conn);

            MessageHandler.GetInstance ().FlushQueue ();
            return succeeded;
        }
            
        /// <summary>
        /// Worker thread: builds the static definitions for each query node from slot 0 and records
        /// them by node; the tree itself is not touched here. A cancel request stops between nodes
        /// and is cleared, an exception marks failure, and finally publishes whatever dictionary
        /// was built into slot 1.
        /// </summary>
        private void ConvertQueryDefsInPrintSetThreadProc ()
        {
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            IPrintSet printSet = App.BackgroundOperation.OperationPrintSet;
            bool succeded = true;

            Dictionary <TreeNode, IList<IPrintDefinition>> qdefToStatics = new Dictionary<TreeNode,IList<IPrintDefinition>>();
            try
            {
                App.BackgroundOperation.EnterMstnCriticalSection ();

                IList<TreeNode> qdefNodes = (IList<TreeNode>) App.BackgroundOperation.OperationThreadParams[0];
                int qdefCnt = qdefNodes.Count;
                int currc = 0;
                foreach (TreeNode aQdefNode in qdefNodes)
                {
                    if (m_isCancelled)
                    {
                        m_isCancelled = false;
                        succeded = false;
                        break;
                    }
                    IQueryPrintDefinition qdef = appTreeView.GetNodeData(aQdefNode).PrintSetItem as IQueryPrintDefinition;

                    App.BackgroundOperation.OperationText = Utilities.FormatString ("MESSAGE_ConvertQueryDefsToStatic2", qdef.Name, ++currc, qdefCnt);
                    
                    IList<IPrintDefinition> statPrintDefsCollection = printSet.CreateCadDefinitionsFromQueryDefinition(qdef, null);

                    qdefToStatics.Add(aQdefNode, statPrintDefsCollection);
                }
            }
            catch
            {
                succeded = false;
            }
            finally
            {
                App.BackgroundOperation.LeaveMstnCriticalSection ();
                App.BackgroundOperation.OperationThreadParams[1] = qdefToStatics;
                App.BackgroundOperation.End (succeded);
            }
        }
        
        /// <summary>
        /// In the tree view: the selected node, with its parent as convertedItemsParent, or the
        /// root with a null parent when nothing is selected. In the list view: the parent of the
        /// first selected item's owner tree node, plus the owner node of every selected item.
        /// </summary>
        private void GetPreConversionSelectionInfo (bool selectionInTreeView, ref TreeNode convertedItemsParent, List<TreeNode> nodesToSelect)
        {
            if (null == nodesToSelect)
                return;

            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppListView appListView = AppListView.GetInstance ();


            if (selectionInTreeView)
            {                                           // get the selected node in the tree view 
                if (null != appTreeView.SelectedNode)
                {
                    nodesToSelect.Add (appTreeView.SelectedNode);
                    convertedItemsParent = appTreeView.SelectedNode.Parent;
                }
                else
                {
                    nodesToSelect.Add (appTreeView.RootNode);
                    convertedItemsParent = null;
                }
            }
            else            // get the selected items in the listview.. all selected items will have the same parent.. guaranteed, otherwise listview menu wont be enabled
            {
                if (0 < appListView.SelectedItems.Count)
                {
                    ListViewItem selItem = appListView.SelectedItems[0];
                    TreeNodeData tnd = selItem.Tag as TreeNodeData;
                    if (null != tnd && null != tnd.PrintSetItem)
                    {
                        TreeNode ownerNode = tnd.Owner;
                        if (null != ownerNode)
                            convertedItemsParent = ownerNode.Parent;
                    }

                    TreeNodeData lvTnd;
                    foreach (ListViewItem aLvItm in appListView.SelectedItems  ) 
                    {
                        lvTnd = aLvItm.Tag as TreeNodeData;
                        if (null != lvTnd && null != lvTnd.Owner) 
                            nodesToSelect.Add(lvTnd.Owner); // selection from listview contains listnodes ... owner node will point to corresp tree nodes
                    }
                    
                }
            }
        }

        /// <summary>
        /// In the tree view the first node is selected and the list refilled. In the list view the
        /// parent node is selected, the list refilled and every item whose owner node is in
        /// nodesToSelect selected; without a parent or nodes the list is only refilled.
        /// </summary>
        private void SelectConvertedNodes (bool selectionInTreeView, TreeNode convertedItemsParent, List<TreeNode> nodesToSelect)
        {
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppListView appListView = AppListView.GetInstance ();

            if (selectionInTreeView)
            {
                if (0 < nodesToSelect.Count)
                {
                    appTreeView.SelectNode (nodesToSelect[0]);
                    appListView.PopulateList ();
                }
            }
            else
            {
                if (null != convertedItemsParent && 0 < nodesToSelect.Count)
                {
                    appTreeView.SelectNode (convertedItemsParent);
                    appListView.PopulateList ();
                    appListView.SelectedItems.Clear ();
                    appListView.Select ();

                    TreeNodeData tnd;
                    int ix;
             
                    foreach (ListViewItem anLvItm in appListView.Items)
                    {
                        tnd =  anLvItm.Tag as TreeNodeData;
                        if ( null != tnd && nodesToSelect.Contains (tnd.Owner))
                        {
                            ix = appListView.Items.IndexOf (anLvItm);
                            appListView.SelectItem (ix, true);
                        }
                    }
                }
                else
                    appListView.PopulateList ();
            }
        }

        //----------------------------------------------------------------------------------
        private void PopulateAllViews ()
        {
            // With no open set, the views are left as they are.
            if (null == m_psPrintSet)
                return;

            AppListView m_appListView = AppListView.GetInstance ();
            AppTreeView m_appTreeView = AppTreeView.GetInstance ();

            // The order in which we populate the following controls is important...
            m_appTreeView.PopulateTree ();
            m_appListView.PopulateList ();
            
            m_appListView.ItemsComparer.SortColumn = -1;
            m_appTreeView.Focus ();
        }

        //----------------------------------------------------------------------------------
        private void InitializeDocument (IPrintSet psPrintSet)
        {
            // Hooks the set's events to the app handlers; UninitializeDocument undoes exactly
            // these subscriptions.
            if (null == psPrintSet)
                return;

            psPrintSet.OnUserMessage += new UserMessageDelegate (App.OnUserMessageHandler);
            psPrintSet.OnStatus += new OperationStatusDelegate (App.OnStatusHandler);
            psPrintSet.OnPreInitializePrintDefinition += new PreInitializePrintDefinitionDelegate (App.GetInstance().OnPreInitializePrintDefHandler);
            psPrintSet.OnSelectPltcfgFile += new SelectFileDelegate (SelectPltcfgFileHandler);            

            PersistentSettings persistentSettings = App.GetInstance().PersistentSettings;
            MicroStationEngineOptions msOptions = psPrintSet.WorkerMicroStationRequiredOptions;
            // Worker engines open files read-only unless the "PrefOpenReadOnly" setting is false;
            // the default is true.
            msOptions.IsReadOnly = persistentSettings.GetBoolValue ("PrefOpenReadOnly", true);
        }

        //----------------------------------------------------------------------------------
        private void UninitializeDocument (IPrintSet psPrintSet)
        {
            // Removing with new delegate instances works because .NET delegates compare equal by
            // target and method, so each -= matches a += in InitializeDocument.
            if (null == psPrintSet)
                return;

            psPrintSet.OnUserMessage -= new UserMessageDelegate (App.OnUserMessageHandler);
            psPrintSet.OnStatus -= new OperationStatusDelegate (App.OnStatusHandler);
            psPrintSet.OnPreInitializePrintDefinition -= new PreInitializePrintDefinitionDelegate (App.GetInstance().OnPreInitializePrintDefHandler);
            psPrintSet.OnSelectPltcfgFile -= new SelectFileDelegate (SelectPltcfgFileHandler);
        }

        //----------------------------------------------------------------------------------
        IPrintSet CreateNewPrintSet ()
        {
            // Every set created here is hooked up, which ClosePrintSet undoes through
            // UninitializeDocument.
            IPrintSet retPrintSet = App.PrintManager.CreatePrintSet ();
            InitializeDocument (retPrintSet);
            return retPrintSet;
        }

        //----------------------------------------------------------------------------------
        void CheckInPrintSet ()
        {            
            // Read-only documents are never checked in. Otherwise a spec with a moniker string is
            // resolved, and unless the document's available access is ReadOnly it is added to the
            // session document list and checked in. Exceptions are shown in a message box rather
            // than thrown.
            if (m_readOnly) return; 
            MSDocumentManager docMgr = MSDocumentManager.GetInstance ();
            MSDocumentMoniker moniker = null;
            MSDocument msDocument = null;
            try
            {
                if (null != m_printSetFspec && null != m_printSetFspec.MonikerString)
                {
                    
                    moniker = docMgr.CreateDocumentMoniker (m_printSetFspec.MonikerString, null, null, true);
                    if (null != moniker)
                    {
                        msDocument = docMgr.DocumentFromMoniker (moniker, MSDocumentAccess.None, MSDocumentOpenMode.Default);
                        if (null != msDocument)
                        {
                            MSDocumentAccess msDocAcess = msDocument.GetAvailableAccess ();
                            if (msDocAcess != MSDocumentAccess.ReadOnly)
                            {
                                docMgr.AddToSessionDocumentList (msDocument);
                                msDocument.PutByOptions (MSDocumentPutOptions.CheckIn);
                            }
                        }
                    }
                }
            }
            catch (Exception ex )
            {
                MessageBox.Show(ex.Message, "Exception thrown: CheckInPrintSet ()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The document and moniker are disposed after the try, whether or not the check-in
            // succeeded.
            if (null != msDocument)
                msDocument.Dispose ();
                
            if ( null != moniker)
                moniker.Dispose ();                
        }

        //----------------------------------------------------------------------------------
        public void ClosePrintSet ()
        {
            // Order: this document's lock is released, the document checked in, the handlers
            // removed, and the set closed and cleared. The check-in uses m_printSetFspec, so it
            // runs even when no set is open.
            if (m_fileLocking)
            {
                if (!FileLock.IsNullOrInvalid(m_fileLock))
                {
                    FileLock.UnlockFile(m_fileLock);
                    m_fileLock = null;
                }
            }
            CheckInPrintSet ();
            if ( null != m_psPrintSet)
            {
                UninitializeDocument(m_psPrintSet);
                m_psPrintSet.Close ();
                m_psPrintSet = null;
            }
        }

        //----------------------------------------------------------------------------------
        public void DeleteDocumentContents ()
        {
            // The root is selected before its children are deleted. The list is emptied, and the
            // set's items are cleared last so the set matches the empty views.
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            if (null != appTreeView)
            {
                TreeNode rootNode = appTreeView.RootNode;
                appTreeView.SelectNode (rootNode);
                appTreeView.DeleteNodeContents (rootNode);
            }

            AppListView appListView = AppListView.GetInstance ();
            if (null != appListView)
                appListView.DeleteContents();

            if (null != m_psPrintSet)
                m_psPrintSet.Items.Clear ();
        }
        
        //----------------------------------------------------------------------------------
        internal string GetDocumentUfs()
        {
            // Returns null for an untitled document.
            if (null == m_printSetFspec || false == m_printSetFspec.IsDefinedUfs)
                return null;

            return m_printSetFspec.Ufs;
        }

        //----------------------------------------------------------------------------------
        internal string GetDocumentFileName()
        {
            // Untitled documents get the default name; otherwise the name and extension are taken
            // from the Hfs path when defined, else from the Ufs.
            if (null == m_printSetFspec || false == m_printSetFspec.IsDefinedUfs)
                return GetDefaultDocumentFileName ();

            // Return just the file name with the extension
            string location = (m_printSetFspec.IsDefinedHfs) ? m_printSetFspec.Hfs : m_printSetFspec.Ufs;
            return FUTools.GetUfsNameExt (location);
        }

        //----------------------------------------------------------------------------------
        internal string GetDefaultDocumentFileName ()
        {
            // Joins the localized base name and extension with a dot.
            return String.Format("{0}.{1}", LocalizableStrings.LABEL_DefaultPrintSetBaseName, LocalizableStrings.LABEL_DefaultPrintSetExt);
        }

        //----------------------------------------------------------------------------------
        public IPrintSet GetDocument()
        {
            return m_psPrintSet;
        }

        //----------------------------------------------------------------------------------
        public FileSpec GetDocumentFspec()
        {
            return m_printSetFspec;
        }

        //----------------------------------------------------------------------------------
        private void SetDocumentFspec(FileSpec psetFspec, bool addToMruList)
        {
            // A null spec or one without a Ufs makes the document untitled, with the default name
            // in the title. Otherwise the spec is stored and the title built from the file name,
            // with the read-only variant when m_readOnly is set; only an editable document with
            // addToMruList enters the recent files list.
            if (null == psetFspec || false == psetFspec.IsDefinedUfs)
            {
                m_printSetFspec = null;
                this.Title = Utilities.FormatStringForWindowTitle ("LABEL_AppTitle", GetDefaultDocumentFileName (), LocalizableStrings.LABEL_AppName);
            }
            else
            {
                m_printSetFspec = psetFspec;

                string location = (psetFspec.IsDefinedHfs) ? psetFspec.Hfs : psetFspec.Ufs;
                string fileName = FUTools.GetUfsNameExt(location);
                if (m_readOnly)
                {
                    this.Title = Utilities.FormatStringForWindowTitle ("LABEL_AppTitleReadOnly", fileName, LocalizableStrings.LABEL_AppName);
                }
                else
                {
                    this.Title = Utilities.FormatStringForWindowTitle ("LABEL_AppTitle", fileName, LocalizableStrings.LABEL_AppName);
                    if (null != App.Form)
                    {
                        App.Form.UpdateStatusBar(StatusBarPanelItem.ReadOnly, "READWRITE");
                        if (addToMruList)
                            App.Form.AddToRecentFileList(m_printSetFspec);
                    }
                }
            }
            // The status bar panel is set last from m_readOnly, so it ends as READONLY or
            // READWRITE on every path.
            if (null != App.Form)
            {
                if (m_readOnly)
                    App.Form.UpdateStatusBar(StatusBarPanelItem.ReadOnly, "READONLY");
                else
                    App.Form.UpdateStatusBar(StatusBarPanelItem.ReadOnly, "READWRITE");
            }
        }

        //----------------------------------------------------------------------------------
        public bool SetDocumentPrinter(IPrinter printer)
        {
            // Returns false when no set is open or no printer is given.
            if (null == m_psPrintSet)
                return false;

            if (null == printer)
                return false;

            // A printer without a print style gets the one derived from it before it is assigned.
            if (null == printer.PrintStyle)
                 printer.PrintStyle = Utilities.GetPrinterPrintStyle (printer);

            // Messages raised by the assignment are queued and flushed together, under a wait
            // cursor.
            MessageHandler.GetInstance ().BeginQueue ();
            App.BeginWaitCursor ();
            m_psPrintSet.Printer = printer;
            App.EndWaitCursor ();
            MessageHandler.GetInstance ().FlushQueue ();

            if (null != printer.PrintStyle)
            {
                MessageHandler msgHandler = MessageHandler.GetInstance ();
                IUserMessage   message    = Utilities.CreateInfoMessage (false, "MESSAGE_PrinterPrintStyleApplied", printer.PrintStyle.Name);
                msgHandler.DisplayMessage (message);
            }

            // update after each setPrinter, since default out file can be changed by user's pltcfg  and cfgvar 
            PltcfgDefaultOutputFilename = m_psPrintSet.Printer.DefaultOutputFile;
            
            
            // Every list item and every definition node is redrawn, since output details may now
            // differ.
            AppListView.GetInstance ().RedrawAll ();
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            appTreeView.RedrawPrintDefinitionNodes (appTreeView.RootNode, true);    // Just redraw the definitions

            App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);
            SavePrinterInfoInPersistentSettings(m_psPrintSet.Printer);
            
            // Print options set for this document are reset to the new printer.
            if (null != m_printOptions)
            {
                m_printOptions.Reset (m_psPrintSet.Printer);
            }
           return true;
        }
        //----------------------------------------------------------------------------------
        public bool SetDocumentPrinter(FileSpec pltcfgFspec, string printerName)
        {
            // Builds a printer from the pltcfg and hands it to SetDocumentPrinter. The printer
            // name is applied only to a system printer and only when non-empty; an initialization
            // failure returns false, and the local printer is released on every path.
            if (null == pltcfgFspec)
                return false;

            IPrinter printer = App.PrintManager.CreatePrinter ();
            bool succeded = false;
            if (printer.InitializeFromPrncfgFile (pltcfgFspec))
            {
                if (printer.IsSystemPrinter && (!String.IsNullOrEmpty(printerName)))
                    printer.SystemPrinterName = printerName;
                succeded = SetDocumentPrinter (printer);
            }
            printer.Release ();
            return succeded;
        }

        //----------------------------------------------------------------------------------
        public bool SetDocumentPrinterName(string printerName)
        {
            // Works only when the current printer is a system printer. The name is matched against
            // the installed printers ignoring case, and the caller's spelling is stored; example:
            // "office" matching an installed "Office" stores "office".
            if (String.IsNullOrEmpty (printerName))
                return false;

            IPrinter currPrinter = m_psPrintSet.Printer;

            if (currPrinter.IsSystemPrinter)
            {
                for (int i = 0; i < System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count; ++i)
                {
                    if (0 == String.Compare (printerName, System.Drawing.Printing.PrinterSettings.InstalledPrinters[i], true))
                    {
                        currPrinter.SystemPrinterName = printerName;
                        return true;
                    }
                }
            }
            return false;
        }
        //----------------------------------------------------------------------------------
        private static FileSpec SelectPltcfgFileHandler (FileSpec inputFspec, object appData)
        {
            // Called when a pltcfg file has to be chosen; prompts with no type filter and no owner
            // window.
            return Utilities.PickPltcfgFile (null, inputFspec, PltcfgTypeFilter.None, true);
        }
        //----------------------------------------------------------------------------------
        public bool SetInitialDocumentPrinter()
        {
            // The printer starts from the most recent pltcfg spec; the handler lets the user pick
            // one when needed. No printer returns false.
            IPrinter printer = null;
            bool succeded = true;

            FileSpec mruPrinterFspec = App.GetInstance ().GetMruPrinterFspec ();

            SelectFileDelegate handler = new SelectFileDelegate (SelectPltcfgFileHandler);
            printer = App.PrintManager.CreateAndInitializeDefaultPrinter (mruPrinterFspec, handler, null);
            if (null == printer)
                return false;

            // Assure that a print style has been applied
            printer.PrintStyle = Utilities.GetPrinterPrintStyle (printer);
            if (null != printer.PrintStyle)
            {
                MessageHandler msgHandler = MessageHandler.GetInstance ();
                IUserMessage message = Utilities.CreateInfoMessage (false, "MESSAGE_PrinterPrintStyleApplied", printer.PrintStyle.Name);
                msgHandler.DisplayMessage (message);
            }

            // On success the printer's pltcfg and name are remembered for the next start.
            if (!m_psPrintSet.InitializeFromPrinter (printer))
            {
                  succeded = false;
            }
            else
            {
                // The print set is initialized to the pltcfg.., so we save its pltcfg path and last used printer name into persistent store
                SavePrinterInfoInPersistentSettings(m_psPrintSet.Printer);
                succeded = true;
            }

            // The local printer is released whether or not initialization succeeded.
            if ( null != printer)
                 printer.Release ();

            return succeded;
        }

        //----------------------------------------------------------------------------------
        public IFolder GetActiveFolderInDocument ()
        {
            // Resolves the tree's active folder node to its print set item.
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            IPrintSetItem activeItem;

            TreeNode n = appTreeView.ActiveFolder; // Parent node of currently selected print set item
            activeItem = appTreeView.GetNodeData (n).PrintSetItem;

            return activeItem as IFolder; // if active item is NULL, it returns NULL, which indicates print set in the treeview
        }
        //----------------------------------------------------------------------------------
        public void SavePrinterInfoInPersistentSettings(IPrinter printer)
        {
            App app = App.GetInstance ();

            // Stores the Hfs path of the printer's pltcfg under "MruPrncfgPath".
            app.PersistentSettings.SetStringValue ("MruPrncfgPath", printer.PrncfgFspec.Hfs);
            if (printer.IsSystemPrinter)     // restore windows printer name only if the printer is a Windows printer
            {
                // For a non-system printer the stored Windows printer name is left as it was.
                app.PersistentSettings.SetStringValue ("WindowsPrinterName", printer.SystemPrinterName);
            }
        }

        /// <summary>
        /// Gives a new set the default print style and lets its global section pick the printer.
        /// When no printer is assigned that way, the printer's own print style may still set the
        /// system printer name.
        /// </summary>
        public bool AttachInitialPrintStylesToNewPrintSet ()
        {
            // Fetch the default print style from persistent data and attach it
            IPrintStyle printStyle = Utilities.GetDefaultPrintStyle ();

            // Clear the default print style first
            m_psPrintSet.DefaultPrintStyle = null;

            bool printerAssigned = false;
            if (null != printStyle && !printStyle.IsEmpty)
            {
            MessageHandler msgHandler = MessageHandler.GetInstance ();
            IUserMessage   message    = Utilities.CreatePrintStyleAppliedMessage ("MESSAGE_DefaultPrintStyleApplied", printStyle);
          
            msgHandler.DisplayMessage (message);

            if (printStyle.SectionExists (PrintStyleSectionType.Global))
                {
                    IGlobalPrintStyleSection gpss = (IGlobalPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.Global);
                    bool prncfgFilePathDefined = gpss.IsPrncfgFilePathDefined;
                    bool printerNameDefined  = gpss.IsPrinterNameDefined;
                    // The pltcfg and name flags are cleared only around the assignment and
                    // restored afterwards, so the printer choice below still sees them.
                    gpss.IsPrncfgFilePathDefined = false;
                    gpss.IsPrinterNameDefined = false;
                    m_psPrintSet.DefaultPrintStyle = printStyle;
                    gpss.IsPrncfgFilePathDefined = prncfgFilePathDefined;
                    gpss.IsPrinterNameDefined = printerNameDefined;
            
                IPrinter printer = null;
                    // A pltcfg path builds a new printer through SetDocumentPrinter; with only a
                    // printer name, it is set on the current system printer.
                    if (gpss.IsPrncfgFilePathDefined)
                    {
                        FileSpec fSpec = new FileSpec (gpss.PrncfgFilePath);
                        printer = Utilities.CreatePrinterFromPltcfgFspec (fSpec);
                    }

                    if (null != printer)
                    {
                        if (gpss.IsPrinterNameDefined && printer.IsSystemPrinter)
                            printer.SystemPrinterName = gpss.PrinterName;
                    
                        SetDocumentPrinter (printer);
                        printer.Release ();
                        printerAssigned = true;
                    }
                    else if (gpss.IsPrinterNameDefined && m_psPrintSet.Printer.IsSystemPrinter)
                        m_psPrintSet.Printer.SystemPrinterName = gpss.PrinterName;
                }
                else
                    m_psPrintSet.DefaultPrintStyle = printStyle;
            }

            // No new printer came from the default style, so the printer's own print style may
            // still supply a differing system printer name.
            if (!printerAssigned)
            {
                IPrintStyle printerPrintStyle = Utilities.GetPrinterPrintStyle (m_psPrintSet.Printer);

                if (null != printerPrintStyle && printerPrintStyle.SectionExists (PrintStyleSectionType.Global))
                {
                    IGlobalPrintStyleSection gpss = (IGlobalPrintStyleSection)printerPrintStyle.GetSection (PrintStyleSectionType.Global);
                    if (gpss.IsPrinterNameDefined && m_psPrintSet.Printer.IsSystemPrinter && 0 != String.Compare (m_psPrintSet.Printer.SystemPrinterName, gpss.PrinterName, true))
                    {
                        m_psPrintSet.Printer.SystemPrinterName = gpss.PrinterName;
                    }
                }
            }
            // The app is told about the printer in every case, even when nothing changed.
            App.GetInstance ().PrinterChanged (m_psPrintSet.Printer);

            return true;
        }

        //----------------------------------------------------------------------------------
        public bool AttachDefaultPrintStyleToExistingPrintSet ()
        {
            // A missing or empty default style returns false, and the set keeps its current
            // default.
            IPrintStyle printStyle = Utilities.GetDefaultPrintStyle ();
            if (null == printStyle || printStyle.IsEmpty)
                return false;

            if (printStyle.SectionExists (PrintStyleSectionType.Global))
            {
                // The global section is removed from a clone, so opening an existing set does not
                // switch its printer.
                IPrintStyle printStyleCopy = (IPrintStyle)((ICloneable)printStyle).Clone ();
                printStyleCopy.RemoveSection (PrintStyleSectionType.Global);
                m_psPrintSet.DefaultPrintStyle = printStyleCopy;
            }
            else
                m_psPrintSet.DefaultPrintStyle = printStyle;
 
            return true;
        }

        //----------------------------------------------------------------------------------
        // should be done only after attaching a valid pltcfg file to the print set
        public bool AttachPrinterPrintStyleToExistingPrintSet ()
        {
            // A printer that already has a print style keeps it, and false is returned.
            if (null != m_psPrintSet.Printer.PrintStyle)
                return false;

            IPrintStyle psty = Utilities.GetPrinterPrintStyle (m_psPrintSet.Printer);     // Creates a printstyle from pltcfg file

            m_psPrintSet.Printer.PrintStyle = psty;

            return true;
        }
         
        //----------------------------------------------------------------------------------
        public void SelectItems (Guid[] guids)
        {
            AppListView appListView = AppListView.GetInstance ();
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            List<IPrintDefinition> printDefList = new List<IPrintDefinition> ();

            // Resolves the GUIDs to definitions and to a folder; no folder or no definitions means
            // nothing is selected.
            IFolder printSetItemFolder = Utilities.GetPrintDefsFromGuids (m_psPrintSet, guids, printDefList);
            if (null == printSetItemFolder || printDefList.Count <= 0)
                return;

            TreeNode pitemTreeNode = Utilities.recurseFindTreeNode (appTreeView, appTreeView.RootNode, printSetItemFolder);
                   
            appTreeView.SelectedNode = pitemTreeNode;
            // gotIt stays true only when every definition lives in that folder; otherwise the list
            // shows all definitions in groups so those elsewhere can be selected too.
            bool gotIt = true;
            foreach (IPrintDefinition prtD in printDefList)
            {
                if (prtD.ParentFolder != printSetItemFolder)
                {
                    gotIt = false;
                    break;
                }
            }
            appListView.ViewAll = !gotIt;
            appListView.ShowInGroups = !gotIt;

            // The previous selection is cleared; each definition then selects at most its first
            // matching list item.
            foreach (ListViewItem itm in appListView.Items)
            {
                itm.Selected = false;
            }

            TreeNodeData tn;
            foreach (IPrintDefinition prtD in printDefList)
            {
                foreach (ListViewItem  IT in appListView.Items)
                {
                    tn = IT.Tag as TreeNodeData;
                    if ( null != tn && prtD == tn.PrintSetItem)
                    {
                        IT.Selected = true;
                        break;
                    }
                }
            }
            // Gives the list view focus so the selection is visible.
            appListView.Select ();
        }

        //------------------------------------------------------------------------
        public bool AddToSelectionSet (string nodeName)
        {
            // Finds the nodes named nodeName under the active folder and adds all of them; returns
            // true if any matched.
            AppTreeView appTreeView = AppTreeView.GetInstance ();           
            List<TreeNode> selNode = appTreeView.FindNodes (appTreeView.ActiveFolder, nodeName);
            
            if (null != selNode && selNode.Count > 0)
            {
                foreach (TreeNode aTn in selNode)
                {
                    m_selectionSet.Add (aTn);
                }
                
                selNode.Clear ();
                return true;
            }

            return false;
        }

        //------------------------------------------------------------------------
        public bool AddToSelectionSet (TreeNode node)
        {
            // A null node is ignored and returns false.
            if (null != node)
                m_selectionSet.Add (node);

            if (null == node)
                return false;
            else
                return true;
        }


        //------------------------------------------------------------------------
        public bool ClearSelectionSet ()
        {
            // The list is redrawn so items no longer in the set show as such.
            m_selectionSet.Clear ();
            AppListView.GetInstance().RedrawAll ();
            return true;
        }

        //------------------------------------------------------------------------
        public bool DeleteItems (Range range)
        {
            // All clears the whole document; SelectionSet deletes the gathered nodes, and the set
            // itself is not cleared afterwards; any other range returns false.
            if (Range.All == range)
            {
                DeleteDocumentContents ();
                return true;
            }
            else if (Range.SelectionSet == range)
            {
                return AppTreeView.GetInstance().DeleteNodes (m_selectionSet);                
            }
            
            return false;
        }

        //------------------------------------------------------------------------
        public bool RenamePrintdefs (Range range, PrintDefNameExpression expression)
        {            
            // All uses the root's top-level children. The local list shadows the field, so the
            // field's selection set is untouched in this branch.
            if (Range.All == range)
            {
                List<TreeNode> m_selectionSet = new List<TreeNode> ();
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                
                foreach (TreeNode aTN in appTreeView.RootNode.Nodes)
                {
                    m_selectionSet.Add (aTN);
                }
                return appTreeView.RenameNodes (m_selectionSet, expression);
            }
            else if (Range.SelectionSet == range)
            {
                 return AppTreeView.GetInstance().RenameNodes (m_selectionSet, expression);
            }

            return false;
        }
        //------------------------------------------------------------------------
        public bool ApplyPrintStyleToPrintdefs(Range range, IPrintStyle printStyle)
        {            
            // Same range handling as RenamePrintdefs: top-level children of the root for All, the
            // gathered nodes for SelectionSet.
            if (Range.All == range)
            {
                List<TreeNode> m_selectionSet = new List<TreeNode> ();
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                
                foreach (TreeNode aTN in appTreeView.RootNode.Nodes)
                {
                    m_selectionSet.Add (aTN);
                }
                return appTreeView.ApplyPrintStyle (m_selectionSet, printStyle);
            }
            else if (Range.SelectionSet == range)
            {
                 return AppTreeView.GetInstance().ApplyPrintStyle (m_selectionSet, printStyle);
            }

            return false;
        }

        //------------------------------------------------------------------------
        public int ReplacePrintdefStrings(Range range, string fromStr, string toStr)
        {            
            // Same range handling; any other range returns 0.
            if (Range.All == range)
            {
                List<TreeNode> m_selectionSet = new List<TreeNode> ();
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                
                foreach (TreeNode aTN in appTreeView.RootNode.Nodes)
                {
                    m_selectionSet.Add (aTN);
                }
                return ReplaceStringInPrintdefs (m_selectionSet, fromStr, toStr);
            }
            else if (Range.SelectionSet == range)
            {
                return ReplaceStringInPrintdefs (m_selectionSet, fromStr, toStr);
            }

            return 0;
        }

        //------------------------------------------------------------------------
        public bool SetCopiesOptions (int copies)
        {
            // Print options are created on first use from the current printer; NewDocument and
            // OpenDocument drop them, and SetDocumentPrinter resets them.
            if (null == m_printOptions)
                m_printOptions = new PrintOptions (m_psPrintSet.Printer);

            return m_printOptions.SetCopies (copies);
        }

        //------------------------------------------------------------------------
        public bool SetPrintToOptions (Destination printTo)
        {
            // Created on first use like the other option setters.
            if (null == m_printOptions)
                m_printOptions = new PrintOptions (m_psPrintSet.Printer);

            return m_printOptions.SetSetPrintTo (printTo);
        }

        //------------------------------------------------------------------------
        public bool SetSubmitAsOptions (SubmittalMethod submittalMethod)
        {
            // Created on first use like the other option setters.
            if (null == m_printOptions)
                m_printOptions = new PrintOptions (m_psPrintSet.Printer);

            return m_printOptions.SetSubmittalMethod (submittalMethod);
        }

        //------------------------------------------------------------------------
        public bool SetPrintDestinationOptions (string destination)
        {
            // An empty destination is rejected before any options object is created.
            if (String.IsNullOrEmpty (destination))
                return false;
            
            if (null == m_printOptions)
                m_printOptions = new PrintOptions (m_psPrintSet.Printer);

            return m_printOptions.SetDestination (destination);
        }
        //------------------------------------------------------------------------
        public bool PreviewPrintdefs(Range range)
        {            
            // Unlike OnPrintPreview, no query conversion and no Sequence numbering happen here.
            if (Range.All == range)
            {
                List<TreeNode> m_selectionSet = new List<TreeNode> ();
                AppTreeView appTreeView = AppTreeView.GetInstance ();
                
                foreach (TreeNode aTN in appTreeView.RootNode.Nodes)
                {
                    m_selectionSet.Add (aTN);
                }
                List<IPrintDefinition> prtDef = GetPrintDefinitions (m_selectionSet);                
                
                PreviewDialog dlg = new PreviewDialog (prtDef);
                dlg.ShowDialog (App.Form);
                return true;
            }
            else if (Range.SelectionSet == range)
            {
                List<IPrintDefinition> prtDef = GetPrintDefinitions (m_selectionSet);                
                PreviewDialog dlg = new PreviewDialog (prtDef);
                dlg.ShowDialog (App.Form);
                return true;
            }

            return false;
        }
        
        //------------------------------------------------------------------------
        public bool PrintPrintdefs(Range range)
        {   
            // The dialog is built only for its default values and never shown. The local list
            // shadows the field, so SelectionSet reads the field through this.
            List<TreeNode> m_selectionSet = new List<TreeNode> ();
            AppTreeView appTreeView = AppTreeView.GetInstance ();
            AppPrintDialog appPrintDialog = new AppPrintDialog (null, DialogType.Print);
            ICollection<IPrintDefinition> printDefinitions = null;            
            
            if (Range.All == range)
            {
                foreach (TreeNode aTN in appTreeView.RootNode.Nodes)
                {
                    m_selectionSet.Add (aTN);
                }
                printDefinitions = GetPrintDefinitions (m_selectionSet);      
            }
            else if (Range.SelectionSet == range)
            {
                printDefinitions = GetPrintDefinitions (this.m_selectionSet); 
                           
            }

            if (null == printDefinitions || printDefinitions.Count == 0)
            {
                return false;
            }
            // The destination is written onto the set's printer and stays there after the print.
            if (null != m_printOptions)
                m_psPrintSet.Printer.Destination = m_printOptions.PrintTo;
            else
                m_psPrintSet.Printer.Destination = appPrintDialog.PrintTo;
            
            SubmittalMethod submitMethod;
            FileSpec outFileFspec;
            FolderSpec outFolderFspec = null;
            bool outdir = false;
            int copies;

            if (null != m_printOptions)
                submitMethod = m_printOptions.SubmittalMethod;
            else
                submitMethod = appPrintDialog.SubmittalMethod;
            
            // Print options, when set, win over the dialog defaults: a single job uses the output
            // file, separate jobs the output folder, and the source-directory flag stays false.
            if (null != m_printOptions)
            {                
                if (m_printOptions.SubmittalMethod == SubmittalMethod.SingleJob)
                {
                    outFolderFspec = null;
                    outFileFspec = m_printOptions.OutputFileFspec;
                }
                else
                {
                    outFileFspec = null;
                    outFolderFspec = m_printOptions.OutputFolderFspec;
                }
            }
            else
            {
                outFileFspec = appPrintDialog.OutputFileFspec;
                outFolderFspec =  appPrintDialog.OutputFolderSpec;
                outdir =  appPrintDialog.UseSourceDestination;
            }

            if (null != m_printOptions)
                copies = m_printOptions.Copies;
            else
                copies = appPrintDialog.Copies;            

            // A null printer makes DoPrint use the set's printer; PublishToConnect always comes
            // from the dialog defaults.
            return DoPrint (printDefinitions,
                            null,
                            range,
                            submitMethod,
                            new FileSpec(outFileFspec),
                            new FolderSpec(outFolderFspec),
                            outdir,
                            copies, 
                            appPrintDialog.PublishToConnect
                           );           

            
        }
    }
}
