/*
 * Prepares a repository-backed file dialog for opening or creating MicroStation documents from
 * native parameter structures, then restores and saves the user's last choices in it. A
 * constructor passes the native block to the matching virtual Initialize overload. That overload
 * copies the dialog attributes and id into fields, plus the title, default filter and directory
 * when given edit parameters, and it starts an empty result list. SyncDialogProperties then fills
 * the dialog in turn: caption, filters through SetupFilters, a starting folder or file, else a
 * historical document, and finally the suggested name. AdjustToUserPreferences must come after it,
 * because it parses the filter string set there and is skipped once a default directory was
 * applied. RememberUserPreferences saves the chosen document's server name and selected filter
 * once a document is in the result list.
 */
using System;
using System.Collections;
using System.IO;
using Bentley.EC.Controls;
using Bentley.EC.Presentation.Navigation;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Class DocumentDialog
    /// </summary>
    unsafe public abstract partial class DocumentDialog 
    {
        #region Private data members

        /// <summary>
        /// When set, this is the first choice for the historical document that SyncDialogProperties
        /// opens the dialog on, ahead of the active and the last-opened documents.
        /// </summary>
        SPManagedDocument templateDocument;
        eDialogType dialogType;
        bool microStationFilterFormat;
        uint rscFileHandle;
        int dialogId;
        /// <summary>
        /// Bit flags from the native parameters: bit value 32 lets the dialog accept a new file
        /// name, and bit value 16 turns on restoring saved user preferences.
        /// </summary>
        int dialogAttributes;
        string suggestedFilename;
        /// <summary>
        /// Extension pattern such as "*.dgn;". It preselects a filter, is added as a new filter
        /// when no listed filter has its extension, and is the fallback value saved by
        /// RememberUserPreferences.
        /// </summary>
        string defaultFilter;
        string filterInfo;
        string defaultDirectory;
        string directoryCfgVar;
        string dialogTitle;
        uint userDefaultRscFileHandle;
        /// <summary>
        /// Together with dialogId, this keys the saved preference record that is both read and
        /// written for this dialog.
        /// </summary>
        int userDefaultDialogId;
        int preIncludeCADFileOpenFilters;
        int postIncludeCADFileOpenFilters;
        int filterStringListId;
        uint filterStringHandle;
        /// <summary>
        /// Each Initialize overload replaces this with a new empty list; ReturnedSPManagedDocument
        /// and RememberUserPreferences read only its first element.
        /// </summary>
        ArrayList returnedSPManagedDocuments;
        uint requiredRights;
        #endregion

        /// <summary>
        /// This class only ever sets it to true, and does so once SyncDialogProperties has placed
        /// the dialog in the default directory.
        /// </summary>
        protected bool ignoreUserPreferences;

        /// <summary>
        /// Overloaded Constructors.
        /// </summary>
        public DocumentDialog(Bentley.Internal.MicroStation.MSDocumentOpenDialogParams* @params, int options)
        {
            // Initialize is virtual, so an override in a derived class runs here, before that
            // class's own constructor body.
            this.Initialize(@params, options);
        }

        public DocumentDialog(fileopenparams* fOpenParams, int options) // for open document 
        {
            this.Initialize(fOpenParams, options);
        }

        public DocumentDialog(fileopenparams* fOpenParams) // for open document 
        {
            this.Initialize(fOpenParams);
        }

        public DocumentDialog(fileeditparams* fEditParams)
        {
            this.Initialize(fEditParams);
        }

        public DocumentDialog()
        {
            this.Initialize();
        }

        #region Virtual Functions
        public virtual void Initialize(Bentley.Internal.MicroStation.MSDocumentOpenDialogParams* @params, int options)
        {
            this.microStationFilterFormat = true;
            // The open-dialog block is reinterpreted as a fileopenparams pointer, so its leading
            // layout must match that struct for the attributes and dialog id to be read correctly.
            this.Initialize((fileopenparams*)@params);
        }

        public virtual void Initialize(fileopenparams* fOpenParams, int options)
        {
            this.microStationFilterFormat = true;
            this.Initialize(fOpenParams);
        }

        public virtual void Initialize(fileeditparams* fEditParams)
        {
            this.microStationFilterFormat = true;
            if (null != fEditParams)
            {
                DebugUtils.DumpFeditParams(fEditParams);
                this.Initialize(fEditParams->dialogattr);

                // The title is a null-terminated byte string at the start of the struct. The loop
                // walks to its terminator, so an empty title (first byte 0) leaves dialogTitle
                // unchanged. A title such as "Open" moves the pointer 4 bytes and is copied.
                sbyte* dlgTitlePtr = (sbyte*)fEditParams;
                if (0 != *dlgTitlePtr)
                    for (dlgTitlePtr += 1; 0 != *dlgTitlePtr; dlgTitlePtr += 1);
                if (0 != dlgTitlePtr - (sbyte*)fEditParams)
                    this.dialogTitle = new string((sbyte*)fEditParams);

                // The filter and directory are also null-terminated byte strings, read at byte
                // offsets 1024 and 1536 from the struct start; an empty one yields "" rather than
                // null.
                this.defaultFilter = new string((sbyte*)fEditParams + 1024);
                this.defaultDirectory = new string((sbyte*)fEditParams + 1536);

                this.dialogId = fEditParams->dialogid;
            }
            // This runs even when the pointer is null, so this overload always leaves a result
            // list in place.
            this.returnedSPManagedDocuments = new System.Collections.ArrayList();
        }

        public virtual void Initialize(fileopenparams* fOpenParams)
        {
            this.microStationFilterFormat = true;
            if (null != fOpenParams)
            {
                // Open parameters supply only the attributes and the dialog id; the title, filter
                // and directory keep whatever values they already had.
                this.Initialize(fOpenParams->Attributes);
                this.dialogId = fOpenParams->DialogId;
            }
            this.returnedSPManagedDocuments = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Keeps the dialog attributes the file dialog is set up from.
        /// </summary>
        public virtual void Initialize(int dialogAttributes)
        {
            this.dialogAttributes = dialogAttributes;
        }

        /// <summary>
        /// The dialog's filters: the design, library and drawing types, then the default filter
        /// when none of them has its extension.
        /// </summary>
        public virtual void SetupFilters(FileDialog fileDialog)
        {
            ArrayList filterArray = new ArrayList();
            filterArray.Add(FilterFactory.USTATION_DESIGN_FILES);
            filterArray.Add(FilterFactory.USTATION_LIBRARY_FILES);
            filterArray.Add(FilterFactory.AUTOCAD_DRAWING_FILES);
            filterArray.Add(FilterFactory.REDLINE_FILES);
            // An empty default filter adds nothing; otherwise AppendDefaultFilter adds it only
            // when no listed filter already has that extension.
            if (!string.IsNullOrEmpty(this.defaultFilter))
                AppendDefaultFilter(filterArray);
            fileDialog.Filter = FilterFactory.GetStringFromFilterItems(filterArray);
            // Positions are 1-based, which matches RememberUserPreferences reading
            // filterArray[i-1]; a result of 0 or less leaves FilterIndex as it was.
            int index = FilterFactory.FindFilterIndexByExt(filterArray, this.defaultFilter);
            if (index > 0)
                fileDialog.FilterIndex = index;
        }

        // This version is for Create Document...
        public virtual void Initialize()
        {
            this.microStationFilterFormat = true;
            this.returnedSPManagedDocuments = new System.Collections.ArrayList();
        }

        public virtual void SyncDialogProperties(FileDialog fileDialog)
        {
            string filename = null;
            string dirname  = null;

            // Set the caption.
            fileDialog.Text = this.dialogTitle;
            fileDialog.RestrictToActiveRepository = true;
            fileDialog.AddExtension = true;
            int attributes = this.dialogAttributes;
            if (attributes != 0)
            {
                // Attributes 0x30 give (0x30 >> 5) & 1 = 1, so the property is true; attributes of
                // 0 skip the assignment and leave the dialog's own setting.
                fileDialog.AllowNewFileSelection = (((attributes >> 5) & 1) != 0);
            }
            // Filters must be on the dialog before AdjustToUserPreferences runs, because that
            // method parses fileDialog.Filter back into items to find the saved filter.
            this.SetupFilters(fileDialog);

            // Set Directory
            if (this.defaultDirectory != null && !this.defaultDirectory.Equals("") && 
                ECOMProvider.FindFolder(this.defaultDirectory, out dirname))
            {
                NavNode dirNode = ECOMProvider.GetNodeByMoniker(dirname);
                if (dirNode != null)
                {
                    fileDialog.SetDirectoryNode(StartPointUstationHooks.CurrentRepositoryConnection, dirNode);
                    // This flag makes AdjustToUserPreferences skip the saved file and filter, so
                    // an explicit default directory wins over the remembered one.
                    ignoreUserPreferences = true;
                }
            }

            // Set File
            if (fileDialog.DirectoryNode == null) 
            {
                // The suggested file is looked up only when no directory node was placed. A name
                // that FindFile cannot resolve, or whose moniker yields no node, leaves the dialog
                // unchanged.
                if (this.suggestedFilename != null && !this.suggestedFilename.Equals("") && 
                    ECOMProvider.FindFile(this.suggestedFilename, out filename))
                {
                    NavNode fileNode = ECOMProvider.GetNodeByMoniker(filename);
                    if (fileNode != null)
                        fileDialog.SetFileNode(StartPointUstationHooks.CurrentRepositoryConnection, fileNode);
                }
            }

            // Set historical
            if (fileDialog.DirectoryNode == null) 
            {
                // When there is still no directory node, the fallback order is the template
                // document, then the active document, then the last document opened in the
                // session. If none exists, nothing is preselected.
                SPManagedDocument historicalSPDoc = (this.templateDocument != null) ? this.templateDocument : global::Module1.GetActiveManagedDocument();
                if (historicalSPDoc == null) 
                    historicalSPDoc = MSSession.LastOpenedSPDocument;

                if (historicalSPDoc != null) 
                {
                    try 
                    {
                        // If setting the file key throws, the error is logged and the document's
                        // directory key is tried instead. A second failure is also only logged, so
                        // neither call throws out of this method.
                        fileDialog.SetFileKey(StartPointUstationHooks.CurrentRepositoryConnection, 
                                              historicalSPDoc.ECFileKey);
                    }
                    catch (Exception e)
                    {
                        Log.Error(e.Message);
                        try 
                        {
                            fileDialog.SetDirectoryKey(StartPointUstationHooks.CurrentRepositoryConnection, 
                                                       historicalSPDoc.ECDirKey);
                        }
                        catch(Exception x)
                        {
                            Log.Error(x.Message);
                        }
                    }
                }
            }

            if (this.suggestedFilename != null && !this.suggestedFilename.Equals(""))
            {
                // This will result in only the file name
                // being in the File name property text box
                string suggestedFilename = this.suggestedFilename;
                // Path.GetFileName strips any folder part, so "plans\site.dgn" becomes "site.dgn";
                // with no suggested name the box is cleared to "".
                fileDialog.FileName = System.IO.Path.GetFileName(suggestedFilename);
            }
            else
                fileDialog.FileName = "";
        }

        /// <param name="fileDialog">An already created, already filtered, FileDialog object, possibly with already set file name, dir, etc.</param>
        /// 
        public virtual void AdjustToUserPreferences(FileDialog fileDialog)
        {
            // This runs only when no default directory was applied and bit value 16 is set:
            // attributes 0x30 qualify, while 0x20 do not.
            if ( !ignoreUserPreferences && 0 != (dialogAttributes & 16) )
            {              
                int    dialogId = this.dialogId;
                
                // The lookup uses the user default dialog id, this dialog's id and the SharePoint
                // scope, which is the same key that RememberUserPreferences writes.
                SPDefaultFileInfo prefs = UserPreferences.GetDialogUserPreference(this.userDefaultDialogId, dialogId, eFileScope.SharePoint);
                
                // If we didn't find the dialog settings in the preferences file - don't do anything.
                if ( null != prefs )
                {
                    String fileName  = prefs["Filename"];
                    String filter    = prefs["Filter"];
                    ArrayList filterArray = new ArrayList();
                        
                    try
                    {
                        // Any failure while parsing the filters or matching the saved extension
                        // only shows a message and keeps the current filter selection.
                        filterArray = FilterFactory.GetFilterItemsFromString(fileDialog.Filter);
                        int i = FilterFactory.FindFilterIndexByExt(filterArray, filter);
                        if ( i > 0 ){
                            fileDialog.FilterIndex = i;
                        }
                    }
                    catch (Exception)
                    {
                        Log.DisplayMessage("Error in FileDialog: " + "Cannot qualify the filter saved in user's preferences file");
                    }

                    if ( null != fileName )
                    {
                        // The saved server file name is turned into a node only through an
                        // authenticated lookup; with no node, the dialog keeps the file chosen by
                        // SyncDialogProperties.
                        NavNode node = SPManagedDocument.GetECNodeFromServerFileNameIfAuthenticated(fileName);
                        
                        if ( null != node ) 
                            fileDialog.SetFileNode(StartPointUstationHooks.CurrentRepositoryConnection, node);
                    }
                }
            }
        }

        public virtual void RememberUserPreferences(FileDialog fileDialog)
        {
            // At least one document must be in the result list, because an empty ArrayList indexer
            // throws ArgumentOutOfRangeException. Nothing is saved when the document has no server
            // file name.
            if ( this.ReturnedSPManagedDocument != null &&	this.ReturnedSPManagedDocument.ServerFilename != null )
            {
                SPDefaultFileInfo prefs = new SPDefaultFileInfo();

                prefs["Filename"] = ReturnedSPManagedDocument.ServerFilename;
                string filter = defaultFilter;
	            
                ArrayList filterArray = new ArrayList();
                            
                try
                {
                    filterArray = FilterFactory.GetFilterItemsFromString(fileDialog.Filter);
                int i = fileDialog.FilterIndex;
                    if (i > 0)
                    {
                        // FilterIndex is 1-based, so the selected item is element i-1; in
                        // SetupFilters' order, index 2 is the second filter added. Its extension
                        // list replaces defaultFilter as the saved value.
                        filter = ((FilterItem)filterArray[i-1]).ExtensionList;
                    }
                }
                catch (Exception)
                {
                    Log.DisplayMessage(Utilities.GetLocalizedString("Error_FileDialog_Filter"));
                }

                prefs["Filter"] = filter;
                                
                // The preferences are written under the same ids that AdjustToUserPreferences
                // reads, with the dialog title passed along.
                UserPreferences.SetDialogUserPreference(this.userDefaultDialogId, this.dialogId, 
                                                        this.dialogTitle, eFileScope.SharePoint, prefs);
            }
        }

        /// <summary>
        /// The base class shows nothing and reports Ignored.
        /// </summary>
        public virtual eDialogResult ShowDialog() { return eDialogResult.Ignored; }
        #endregion

        public void AppendDefaultFilter(ArrayList filterArray)
        {
            // Requires defaultFilter to be non-null, because IndexOf is called on it; SetupFilters
            // calls this only with a non-empty filter. A null list adds nothing.
            if (null != filterArray)
            {
                // First check whether the filter already exists
                String defaultFilter = this.defaultFilter;
                if (FilterFactory.FindFilterIndexByExt(filterArray, defaultFilter) <= 0)
                {
                    // We need to append the specified default filter to the .NET filter list
                    // Filter is usually in the form of "*.ext;"
                    int extEnd = this.defaultFilter.IndexOf(';');
                    // A filter with no ';' is used up to its end: "*.dgn;" and "*.dgn" both give
                    // "dgn". With no '.', dotIndex is -1 and the whole text before ';' becomes the
                    // extension.
                    if (extEnd == -1) extEnd = this.defaultFilter.Length;
                    int dotIndex = this.defaultFilter.IndexOf('.');

                    string ext = this.defaultFilter.Substring(dotIndex + 1, extEnd - dotIndex - 1);
                    // An extension that still contains a wildcard is not added; for example, "*.*"
                    // yields "*".
                    if (-1 == ext.IndexOf("*"))
                    {
                        string extList = string.Format("*.{0}", ext);
                        // The pattern is rebuilt as "*.ext", and the label comes from the
                        // localized format with the upper-case extension and that pattern, for
                        // example "DGN" and "*.dgn".
                        FilterItem filterItem = new FilterItem(string.Format(Utilities.GetLocalizedString("Format_FilterFiles"), ext.ToUpper(), extList), extList);

                        filterArray.Add(filterItem);
                    }
                }
            }
        }

        #region Property Accessors
        /// <summary>
        /// Returns element 0 of the result list, so it throws while that list is empty.
        /// </summary>
        public SPManagedDocument ReturnedSPManagedDocument
        {
            // Get const one from array
            get { return (SPManagedDocument)(returnedSPManagedDocuments[0]); }
        }

        public SPManagedDocument TemplateDocument
        {
            get { return templateDocument; } 
            set { templateDocument = value; }
        }
    
        public eDialogType DialogType
        {
            get { return dialogType; } 
            set { dialogType = value; }
        }
    
        public bool MicroStationFilterFormat
        {
            get { return microStationFilterFormat; } 
            set { microStationFilterFormat = value; }
        }
    
        public uint RscFileHandle
        {
            get { return rscFileHandle; } 
            set { rscFileHandle = value; }
        }
    
        public int DialogId
        {
            get { return dialogId; } 
            set { dialogId = value; }
        }
    
        public int DialogAttributes
        {
            get { return dialogAttributes; } 
            set { dialogAttributes = value; }
        }
    
        public string SuggestedFilename
        {
            get { return suggestedFilename; } 
            set { suggestedFilename = value; }
        }
    
        public string DefaultFilter
        {
            get { return defaultFilter; } 
            set { defaultFilter = value; }
        }
    
        public string FilterInfo
        {
            get { return filterInfo; } 
            set { filterInfo = value; }
        }
    
        public string DefaultDirectory
        {
            get { return defaultDirectory; } 
            set { defaultDirectory = value; }
        }
    
        public string DirectoryCfgVar
        {
            get { return directoryCfgVar; } 
            set { directoryCfgVar = value; }
        }
    
        public string DialogTitle
        {
            get { return dialogTitle; } 
            set { dialogTitle = value; }
        }
    
        public uint UserDefaultRscFileHandle
        {
            get { return userDefaultRscFileHandle; } 
            set { userDefaultRscFileHandle = value; }
        }
    
        public int UserDefaultDialogId
        {
            get { return userDefaultDialogId; } 
            set { userDefaultDialogId = value; }
        }
    
        public int PreIncludeCADFileOpenFilters
        {
            get { return preIncludeCADFileOpenFilters; } 
            set { preIncludeCADFileOpenFilters = value; }
        }

        public int PostIncludeCADFileOpenFilters
        {
            get { return postIncludeCADFileOpenFilters; } 
            set { postIncludeCADFileOpenFilters = value; }
        }

        public int FilterStringListId
        {
            get { return filterStringListId; } 
            set { filterStringListId = value; }
        }
    
        public uint FilterStringHandle
        {
            get { return filterStringHandle; } 
            set { filterStringHandle = value; }
        }
    
        /// <summary>
        /// The setter replaces the list that Initialize created, and ReturnedSPManagedDocument then
        /// reads from the new list.
        /// </summary>
        public ArrayList ReturnedSPManagedDocuments
        {
            get { return this.returnedSPManagedDocuments; } 
            set { returnedSPManagedDocuments = value; }
        }
    
        public uint RequiredRights
        {
            get { return this.requiredRights; } 
            set { requiredRights = value; }
        }
    
        #endregion
    }
}
