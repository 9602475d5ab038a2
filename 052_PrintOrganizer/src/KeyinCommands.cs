namespace PrintOrganizer
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;

    using Bentley.Print;
    using Bentley.Internal.MicroStation;
    using Bentley.MicroStation.Print;

    using PrintOrganizer.CadProvider;
    using PrintOrganizer.PropertyPublishingEditor;

    /// <summary>
    /// BatchPrint Add-In KeyIn commands.
    /// </summary>
    internal sealed class KeyinCommands
        {
        /// <summary>
        /// Starts the BatchPrint application.
        /// </summary>
        /// <returns></returns>
        static bool StartBatchPrintApplication()
            {
            // Starts the host application only when it is not already running, then initializes
            // this instance. Returns true only when both the host and the batch print application
            // report running; every key-in below that depends on a print set aborts silently on
            // false.
            App app = App.GetInstance ();
            bool started = false;
            if (app.IsRunning == false)
                app.StartApplication ();
            if (app.IsRunning == true)
                {
                // InitializeInstance runs on every call, not only after a fresh start, so key-ins
                // issued while the dialog is already open also go through it.
                app.InitializeInstance ();
                if (app.IsBatchPrintAppRunning == true)
                    started = true;
                }
            return started;
            }

        /// <summary>
        /// Displays Batchprint dialog accessible from Solridor tasks or keyin mechanism
        /// </summary>
        /// <param name="cmdLineArgs"></param>
        public static void Dialog (string cmdLineArgs)
            {
            // The instance is fetched before the start check, but ShowForm is only reached once
            // the start succeeded.
            App app = App.GetInstance ();
            if (true == KeyinCommands.StartBatchPrintApplication ())
                app.ShowForm ();

            }

        /// <summary>
        /// Creates a new batch print document.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void New (string cmdLineArgs)
            {
            if (true == KeyinCommands.StartBatchPrintApplication ())
                DocumentManager.GetInstance ().NewDocument ();
            }

        /// <summary>
        /// Opens an existing batch print document.
        /// </summary>
        /// <param name="cmdLineArgs">Path to file</param>
        public static void Open (string cmdLineArgs)
            {
            OpenDocument (cmdLineArgs, false);
            }

        /// <summary>
        /// Opens an existing batch print document in read-only mode.
        /// </summary>
        /// <param name="cmdLineArgs">Path to file</param>
        public static void OpenReadOnly (string cmdLineArgs)
            {
            OpenDocument (cmdLineArgs, true);
            }

        /// <summary>
        /// Opens an existing batch print document.
        /// </summary>
        /// <param name="cmdLineArgs"></param>
        /// <param name="openAsReadOnly"></param>
        public static void OpenDocument (string cmdLineArgs, bool openAsReadOnly)
            {
            if (KeyinCommands.StartBatchPrintApplication () == true)
                {
                // Quotes are stripped so that a path typed as "C:\My Sets\a.pset" reaches FileSpec
                // without its surrounding quote characters.
                string filename = Utilities.TrimQuotes (cmdLineArgs);
                // An argument made only of quotes trims to empty and is rejected here in the same
                // way as a missing argument.
                if (string.IsNullOrEmpty (filename))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_FileNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                FileSpec fspec = new FileSpec (filename);
                DocumentManager.GetInstance ().OpenDocument (fspec, openAsReadOnly);
                }
            }
        /// <summary>
        /// Saves a batch print document.
        /// </summary>
        /// <param name="cmdLineArgs">Path to file</param>
        public static void SaveAs (string cmdLineArgs)
            {
            App app  = App.GetInstance ();
            if (KeyinCommands.StartBatchPrintApplication () == true)
                {
                string filename = Utilities.TrimQuotes (cmdLineArgs);
                // With the form visible, an empty name is passed on to DoSave, which is expected
                // to prompt or reuse the current name. Without the form there is no way to prompt,
                // so a name is required.
                if (app.IsFormVisible == false && string.IsNullOrEmpty (filename))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_FileNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }
                // FileSpec is built even when filename is empty; this is reached only while the
                // form is visible.
                DocumentManager.GetInstance ().DoSave (new FileSpec (filename));
                }
            }

        /// <summary>
        /// Closes a batch print document.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void Exit (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            // Nothing happens when the application is not running, so Exit never starts it.
            if (true == app.IsRunning)
                {
                // Closing the visible form is left to drive the document close and shutdown. Only
                // the headless case closes the document and exits the instance here directly, in
                // that order, so the document is closed before the instance goes away.
                if (true == app.IsFormVisible)
                    App.Form.Close ();
                else
                    {
                    DocumentManager manager = DocumentManager.GetInstance ();
                    manager.CloseDocument ();
                    app.ExitInstance ();
                    }
                }
            }

        /// <summary>
        /// Active folder is changed to the root folder.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void RootFolder (string cmdLineArgs)
            {
            if (true == KeyinCommands.StartBatchPrintApplication ())
                {
                AppTreeView treeView = AppTreeView.GetInstance ();
                treeView.ActiveFolder = treeView.RootNode;
                }
            }

        /// <summary>
        /// Specifies which folder will contain any new folders or files.
        /// </summary>
        /// <param name="cmdLineArgs">The name of the active folder in which to add folders or files.</param>
        public static void ActiveFolder (string cmdLineArgs)
            {
            if (true == KeyinCommands.StartBatchPrintApplication ())
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_FolderNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                // Search for and make active folder with matching path
                AppTreeView treeView = AppTreeView.GetInstance ();
                // Folder lookup is by exact, case-sensitive match on the node text. The search
                // starts from the current active folder with the boolean set to false, so which
                // folders are reachable depends on the active folder at the time of the call.
                List<TreeNode> folders = new List<TreeNode> ();
                bool changedToNode = false;
                treeView.GetFolderNodes (treeView.ActiveFolder, false, folders);
                foreach (TreeNode node in folders)
                    {
                    // The third argument false makes the compare case-sensitive, so "Plans" does
                    // not match "plans".
                    if (string.Compare (node.Text, cmdLineArgs, false) == 0)
                        {
                        treeView.ActiveFolder = node;
                        changedToNode = true;
                        // The first match wins; later folders with the same text are never
                        // considered.
                        break;
                        }
                    }

                if (changedToNode == false)
                    {
                    string message = Utilities.FormatString ("MESSAGE_FolderNotFound", cmdLineArgs);
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                    }
                }
            }

        #region Toolbar Button

        /// <summary>
        /// Creates a new folder.
        /// </summary>
        /// <param name="cmdLineArgs">Name of folder to create</param>
        public static void AddFolder (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (true == KeyinCommands.StartBatchPrintApplication ())
                {
                AppTreeView treeView = AppTreeView.GetInstance ();
                // Without a visible form an empty name is an error. With the form visible, the
                // parameterless AddFolder is used instead, which is left to the tree view to
                // handle interactively.
                if (app.IsFormVisible == false && string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_FolderNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                if (app.IsFormVisible == true && string.IsNullOrEmpty (cmdLineArgs))
                    {
                    treeView.AddFolder ();
                    return;
                    }

                // A named folder is always created under the current active folder.
                treeView.AddFolder (cmdLineArgs, treeView.ActiveFolder);
                }
            }

        /// <summary>
        /// Adds a file to the current folder of a Batch Print document.
        /// </summary>
        /// <param name="cmdLineArgs">Path to the file to add</param>
        public static void AddFile (string cmdLineArgs)
            {
            // The returned instance is discarded; only the side effect of the singleton lookup
            // remains.
            App.GetInstance();
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                AppTreeView treeView = AppTreeView.GetInstance();
                // args[0] is the file path and the optional args[1] is a print style name; any
                // further arguments are ignored.
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                if (args.Length <= 0)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_FileNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                // With no style name, a missing style is an error only when the foundation
                // preferences enable variable definition mode. When the preferences are null, the
                // call continues with the default handling.
                if (args.Length == 1)
                    {
                    // Solridor Preference "Print Style Name" is used by default if no print style name argument is specified
                    IFoundationPreferences foundPref = App.PrintManager.GetFoundationPreferences();
                    if (null != foundPref)
                        {
                        // Solridor Preference "Variable Definition Mode - Use Multiple Criteria" requires a print style name argument
                        if (true == foundPref.EnableVariableDefinitionMode)
                            {
                            Utilities.DisplayMessage(
                                LocalizableStrings.MESSAGE_InsufficientArgs,
                                LocalizableStrings.MESSAGE_PrintStyleNameNotSpecified,
                                UserMessageSeverity.usError);
                            return;
                            }
                        }
                    }

                FileSpec fspec = new FileSpec(args[0]);
                // Files added to a set are opened read-only.
                fspec.AccessMode = FileGetMode.gmReadOnly;

                Bentley.MicroStation.Print.IPrintSet doc = DocumentManager.GetInstance().GetDocument();

                // Initially assume prints styles are not returning attributes evaluated from model;
                // the assumption will change if it is determined the print styles are defined to return attributes evaluated from model.
                bool createModelAttributesFromCurrentModel = true;

                // Print style selected with new command is recorded with the print set so that it will be selected in BatchPrint later.
                IPrintStyle psTemp;
                ICadPrintStyleSection cadPSTemp;
                // Both the set default and the printer style are checked. Either one defining the
                // mode is enough to turn the flag off.
                IPrintStyle psSetDefault = doc.DefaultPrintStyle;
                if (null != psSetDefault)
                    {
                    cadPSTemp = (ICadPrintStyleSection)psSetDefault.GetSection(PrintStyleSectionType.CadPrintStyle);
                    if (null != cadPSTemp)
                        if (true == cadPSTemp.IsPrintDefsCreationFromModelModeDefined)
                            createModelAttributesFromCurrentModel = false;
                    }

                // doc.Printer is dereferenced without a null check, so a document must always
                // carry a printer.
                IPrintStyle psPrinterDefault = doc.Printer.PrintStyle;
                if (null != psPrinterDefault)
                    {
                    cadPSTemp = (ICadPrintStyleSection)psPrinterDefault.GetSection(PrintStyleSectionType.CadPrintStyle);
                    if (null != cadPSTemp)
                        if (true == cadPSTemp.IsPrintDefsCreationFromModelModeDefined)
                            createModelAttributesFromCurrentModel = false;
                    }


                // From here on, the number of arguments decides between building a style from the
                // preference, leaving the style empty, or cloning a named style.
                if (args.Length == 1)
                    {
                    // print style name was not specified
                    if (true == createModelAttributesFromCurrentModel)
                        {
                        // In case document is printed from the BatchPrint dialog, the Solridor "Attributes Evaluated from Model" preference must be honored.
                        // Users may change this preference which initially defaults to value specifying attributes are evaluated from the current Model Attributes.
                        // If preference was changed to some other value, a print style containing the preference setting must be created and used below.
                        psTemp = App.PrintManager.CreatePrintStyle ();
                        // The new style starts with no sections, so the CAD section must be added,
                        // not fetched, before the mode can be set.
                        cadPSTemp = (ICadPrintStyleSection)psTemp.AddSection(PrintStyleSectionType.CadPrintStyle);
                        // The preference value is cast between two enum types, which relies on the
                        // two sharing their numeric values.
                        cadPSTemp.PrintDefsCreationFromModelMode = (PrintDefsCreationFromModelMode)App.PrintManager.GetFoundationPreferences ().PrintDefsCreationFromModelMode;
                        psTemp.Type = PrintStyleType.psModelAttributes;
                        // This print style will be used for print definitions created by batch print.
                        treeView.AddFile(fspec, psTemp, treeView.ActiveFolder);
                        }
                    else
                        treeView.AddFile(fspec, treeView.ActiveFolder);       // Use an empty print style so that the print set default print style will be used.
                    }
                else
                    {
                    // print style name was specified
                    IPrintStyle psName = Utilities.GetPrintStyleByName(args[1]);
                    // An unknown style name is reported and the file is not added at all.
                    if (null != psName)
                        {
                        // if passed in print style already has model as the source for attributes
                        // we don't need to do anything.
                        bool AlreadyHasAttribsEvalFromModel = false;
                        // The named style is cloned so that changes to the mode and type do not
                        // alter the shared style returned by name.
                        psTemp = (IPrintStyle)((System.ICloneable)psName).Clone();
                        cadPSTemp = (ICadPrintStyleSection)psTemp.GetSection(PrintStyleSectionType.CadPrintStyle);
                        if (null != cadPSTemp)
                            {
                            // A style that already defines the mode keeps its own mode, even when
                            // the set or printer styles would otherwise leave it unset.
                            if (true == cadPSTemp.IsPrintDefsCreationFromModelModeDefined)
                                AlreadyHasAttribsEvalFromModel = true;
                            }
                        if (AlreadyHasAttribsEvalFromModel == false)
                            {
                            // If the print style was not already specified to return attributes evaluated from model,
                            // and if the document has a print set print style that is specified to return attributes evaluated from model,
                            // add specification to the print style so that it will be used for print definitions created by batch print.
                            if (true == createModelAttributesFromCurrentModel)
                                {
                                // A style with no CAD settings has no CAD section: it is added before the mode is set.
                                if (null == cadPSTemp)
                                    cadPSTemp = (ICadPrintStyleSection)psTemp.AddSection(PrintStyleSectionType.CadPrintStyle);
                                cadPSTemp.PrintDefsCreationFromModelMode = (PrintDefsCreationFromModelMode)App.PrintManager.GetFoundationPreferences ().PrintDefsCreationFromModelMode;
                                }
                            }

                        // The type is forced to model attributes whatever type the named style
                        // had.
                        psTemp.Type = PrintStyleType.psModelAttributes;
                        treeView.AddFile(fspec, psTemp, treeView.ActiveFolder);
                        }
                    else
                        {
                        string message = Utilities.FormatString("MESSAGE_InvalidPrintStyleName", args[1]);
                        Utilities.DisplayMessage(LocalizableStrings.MESSAGE_InvalidInput, message,
                            UserMessageSeverity.usError);
                        }
                    }

                }
            }


        /// <summary>
        /// Adds a model to the current folder of a Batch Print document.
        /// </summary>
        /// <param name="cmdLineArgs">Path to .dgn file containing the model, Name of the Model to add</param>
        public static void AddModel (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                AppTreeView treeView = AppTreeView.GetInstance();
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                // Unlike AddFile, AddModel needs at least a file and a model name. args[2] is an
                // optional style name.
                if (args.Length <= 0)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_FileNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                if (args.Length == 1)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_ModelNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                FileSpec fspec = new FileSpec (args[0]);
                fspec.AccessMode = FileGetMode.gmReadOnly;
                // A fresh style is built that names exactly one model and creates print
                // definitions only from the models it specifies.
                IPrintStyle psTemp = App.PrintManager.CreatePrintStyle();
                psTemp.Type = PrintStyleType.psModelAttributes;
                ICadPrintStyleSection cadPSTemp = (ICadPrintStyleSection)psTemp.AddSection (PrintStyleSectionType.CadPrintStyle);
                cadPSTemp.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.GenerateFromSpecifiedModels;

                // The list is cleared before the single name is added, and marked modified
                // afterwards, so the change is recorded rather than left as a default.
                cadPSTemp.ModelNames.Clear ();
                cadPSTemp.ModelNames.Add (args[1]);
                cadPSTemp.SetModelNamesModified ();

                // With exactly two arguments, the generated style, which carries only the model
                // restriction, is attached as it is.
                if (args.Length == 2)
                    // By default, do not use any print style for the model just added.
                    treeView.AddFile(fspec, psTemp, treeView.ActiveFolder);
                else
                    {
                    // print style name was specified
                    IPrintStyle psName = Utilities.GetPrintStyleByName(args[2]);

                    if (null != psName)
                        {
                        IPrintStyle psTemp2 = (IPrintStyle)((System.ICloneable)psName).Clone();
                        // The named style is cloned and forced to model-attributes type so that
                        // the shared style stays unchanged.
                        psTemp2.Type = PrintStyleType.psModelAttributes;

                        // When the named style already has a CAD section, its model list on the
                        // clone is cleared before the merge, so the merge result carries the
                        // model name from psTemp.
                        if (psTemp2.SectionExists (PrintStyleSectionType.CadPrintStyle) == true)
                            {
                            cadPSTemp = (ICadPrintStyleSection)psTemp2.GetSection (PrintStyleSectionType.CadPrintStyle);
                            cadPSTemp.ModelNames.Clear ();
                            cadPSTemp.SetModelNamesModified ();
                            }
                        // The generated style is merged into the clone, so the clone's settings
                        // combine with psTemp's creation mode. The exact precedence is decided by
                        // Merge.
                        psTemp2.Merge (psTemp);
                        treeView.AddFile(fspec, psTemp2, treeView.ActiveFolder);
                        }
                    }
                }
            }

        /// <summary>
        /// Presents the 'add files' dialog.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void AddFilesDialog (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // Whitespace-only input skips list building, but OnAddFiles still runs. The dialog
                // is then presented with whatever is already in DroppedObjectList, because it is
                // not cleared on this path.
                if (false == string.IsNullOrEmpty (cmdLineArgs) && 0 < cmdLineArgs.Trim().Length)
                    {
                    cmdLineArgs = Utilities.GetArgsFromCmdLine(cmdLineArgs);

                    string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                    if (null != args && 0 < args.Length)
                        {
                        // The list is cleared only when at least one argument parsed, so a valid
                        // call replaces earlier drops rather than appending to them.
                        App.Form.DroppedObjectList.Clear();
                        for (int i = 0; i < args.Length; i++)
                            App.Form.DroppedObjectList.Add(new DropObject(args[i]));
                        }
                    }
                AppTreeView.GetInstance().OnAddFiles();
                }
            }

        /// <summary>
        /// Adds files to the current folder of a Batch Print document.
        /// If more than one file is specified, separate files with a space.
        /// </summary>
        /// <parm name="addFileList">File list in XML format.</parm>
        public static void AddFilesDialogXML (XmlNodeList addFileList)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // A null or empty node list leaves DroppedObjectList as it was, yet still opens
                // the dialog.
                if (null != addFileList && 0 < addFileList.Count)
                    {
                    App.Form.DroppedObjectList.Clear();
                    string dropObjFilename;
                    string dropObjModelName;
                    string dropObjViewName;
                    XmlNode fileNameNode;
                    XmlNode modelNameNode;
                    XmlNode viewNameNode;
                    DropObject addFileEntry;

                    foreach (XmlNode n in addFileList)
                        {
                        // Expected shape: an AddFile element whose first child is FileName,
                        // optionally followed directly by ModelName, which is optionally followed
                        // directly by ViewName. Any other element is skipped.
                        if (n.Name != "AddFile")
                            continue;

                        dropObjFilename = null;
                        dropObjModelName = null;
                        dropObjViewName = null;
                        fileNameNode = n.FirstChild;
                        if (null != fileNameNode)
                            {
                            // Position matters: a FileName that is not the first child, for
                            // example one preceded by a comment node, causes the whole entry to be
                            // skipped.
                            if (fileNameNode.Name != "FileName")
                                continue;

                            dropObjFilename = fileNameNode.InnerText;

                            if (null != dropObjFilename && "" != dropObjFilename.Trim())
                                {
                                modelNameNode = fileNameNode.NextSibling;
                                // ViewName is only read after a ModelName, so a view given without
                                // a model is ignored.
                                if (null != modelNameNode && modelNameNode.Name == "ModelName")
                                    {
                                    dropObjModelName = modelNameNode.InnerText;
                                    viewNameNode = modelNameNode.NextSibling;
                                    if (null != viewNameNode && viewNameNode.Name == "ViewName")
                                        dropObjViewName = viewNameNode.InnerText;
                                    }

                                // All values are trimmed. An empty model or view name stays unset
                                // rather than being set to "".
                                addFileEntry = new DropObject(dropObjFilename.Trim());
                                if (null != dropObjModelName && "" != dropObjModelName.Trim())
                                    addFileEntry.ModelName = dropObjModelName.Trim();

                                if (null != dropObjViewName && "" != dropObjViewName.Trim())
                                    addFileEntry.ViewName = dropObjViewName.Trim();

                                // Duplicates are filtered by Contains, whose result depends on how
                                // DropObject defines equality.
                                if (false == App.Form.DroppedObjectList.Contains (addFileEntry))
                                    App.Form.DroppedObjectList.Add (addFileEntry);
                                }
                            }
                        }
                    }
                AppTreeView.GetInstance().OnAddFiles();
                }
            }

        #endregion

        #region Toolbar Button

        /// <summary>
        /// Adds the specified Print Definition to the selection set.
        /// </summary>
        /// <param name="cmdLineArgs">Print Definition name</param>
        public static void SelectName (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_NameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                // AddToSelectionSet returns false when no print definition has that name. The
                // matching rules are decided there.
                bool foundItem = DocumentManager.GetInstance().AddToSelectionSet (cmdLineArgs);
                if (foundItem == false)
                    {
                    string message = Utilities.FormatString ("MESSAGE_NameNotFound", cmdLineArgs);
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                    }
                }
            }

        /// <summary>
        /// Adds the Print Definitions at the given locations to the selection set.
        /// </summary>
        /// <param name="cmdLineArgs">Set of guids to be selected. Each guid must be seperated by a space.</param>
        public static void SelectGuids (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // An empty or blank GUID list is silently ignored, unlike most commands here,
                // which report missing arguments.
                if (string.IsNullOrEmpty (cmdLineArgs))
                    return;

                cmdLineArgs = Utilities.GetArgsFromCmdLine (cmdLineArgs);
                cmdLineArgs = cmdLineArgs.Trim ();
                if ("" == cmdLineArgs)
                    return;

                // The split is on single spaces only, so two spaces in a row produce an empty
                // entry. new Guid then throws a FormatException on it, as it does on any malformed
                // GUID, and nothing here catches that.
                string[] args = cmdLineArgs.Trim().Split(new char[]{' '});
                if (null != args && 0 < args.Length)
                    {
                    Guid[] guidArray = new Guid[args.Length];
                    for (int i = 0; i < guidArray.Length; i++)
                        guidArray[i] = new Guid (args[i]);

                    DocumentManager.GetInstance().SelectItems (guidArray);
                    }
                }
            }

        /// <summary>
        /// Deselects all the selected Print Definitions.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void ClearSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                DocumentManager.GetInstance().ClearSelectionSet();
            }

        /// <summary>
        /// Removes all the Print Definitions from the print set.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void DeleteAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                DocumentManager mger = DocumentManager.GetInstance ();
                mger.DeleteItems (Range.All);
                // The selection set is cleared after deletion so it does not keep references to
                // removed definitions.
                mger.ClearSelectionSet ();
                }
            }

        /// <summary>
        /// Removes all the selected Print Definitions from the print set.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void DeleteSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                DocumentManager mger = DocumentManager.GetInstance ();
                mger.DeleteItems (Range.SelectionSet);
                mger.ClearSelectionSet ();
                }
            }

        /// <summary>
        /// Renames all the Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a valid Print Definition Print Name Expression
        /// which specifies how the Print Definitions should be renamed.</param>
        public static void RenamePrintdefAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_ExpressionNameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                // Named expressions are looked up before standard ones, so a named expression
                // shadows a standard expression with the same name.
                NamedExpression namedNameExprTmp = Utilities.GetNamedExpressionFromName (cmdLineArgs);
                if (null != namedNameExprTmp)
                    {
                    PrintDefNameExpression exprTmp = new PrintDefNameExpression ();
                    // The wrapper records the expression name together with a copy of its text, so
                    // the print definitions refer to it as a named expression.
                    exprTmp.ExpressionType = ExpressionType.etNamed;
                    exprTmp.ExpressionName = cmdLineArgs;
                    exprTmp.Expression = namedNameExprTmp.Expression;
                    DocumentManager.GetInstance().RenamePrintdefs (Range.All, exprTmp);
                    return;
                    }

                BaseExpression stdExpr = Utilities.GetStandardExpressionFromName (cmdLineArgs, StandardExpressionContext.PrintDef);
                if (null != stdExpr)
                    {
                    // The standard expression is cast with as; if it is not a
                    // PrintDefNameExpression, null is passed on to RenamePrintdefs.
                    DocumentManager.GetInstance().RenamePrintdefs (Range.All, stdExpr as PrintDefNameExpression);
                    return;
                    }

                string message = Utilities.FormatString ("MESSAGE_InvalidExpressionName", cmdLineArgs);
                Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Renames all the selected Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a valid Print Definition Print Name Expression
        /// which specifies how the Print Definitions should be renamed.</param>
        public static void RenamePrintdefSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_ExpressionNameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                // Same lookup order as RenamePrintdefAll: named expressions first, then standard
                // ones. Only the range differs.
                NamedExpression namedNameExprTmp = Utilities.GetNamedExpressionFromName (cmdLineArgs);
                if (null != namedNameExprTmp)
                    {
                    PrintDefNameExpression exprTmp = new PrintDefNameExpression ();
                    exprTmp.ExpressionType = ExpressionType.etNamed;
                    exprTmp.ExpressionName = cmdLineArgs;
                    exprTmp.Expression = namedNameExprTmp.Expression;
                    DocumentManager.GetInstance().RenamePrintdefs (Range.SelectionSet, exprTmp);
                    return;
                    }

                BaseExpression stdExpr = Utilities.GetStandardExpressionFromName (cmdLineArgs, StandardExpressionContext.PrintDef);
                if (null != stdExpr)
                    {
                    DocumentManager.GetInstance().RenamePrintdefs (Range.SelectionSet, stdExpr as PrintDefNameExpression);
                    return;
                    }

                string message = Utilities.FormatString ("MESSAGE_InvalidExpressionName", cmdLineArgs);
                Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Applies the specified print style to all Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a print style</param>
        public static void ApplyPrintStyleAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_PrintStyleNameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                IPrintStyle printStyle = Utilities.GetPrintStyleByName (cmdLineArgs);
                // An unknown style name is ignored silently here, unlike AddFile, which reports
                // it.
                if (null != printStyle)
                    DocumentManager.GetInstance().ApplyPrintStyleToPrintdefs (Range.All, printStyle);
                }
            }

        /// <summary>
        /// Applies the specified print style to the selected Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a print style</param>
        public static void ApplyPrintStyleSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_PrintStyleNameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                IPrintStyle printStyle = Utilities.GetPrintStyleByName (cmdLineArgs);
                // An unknown style name is ignored silently, as in ApplyPrintStyleAll.
                if (null != printStyle)
                    DocumentManager.GetInstance().ApplyPrintStyleToPrintdefs (Range.SelectionSet, printStyle);
                }
            }

        /// <summary>
        /// Finds and replaces specified string expressions for all Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">String expression, Replacement string expression</param>
        public static void FindReplaceAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                if (args.Length <= 0)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_SearchStringNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                if (args.Length == 1)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_ReplacementStringNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                // Only the first two parsed arguments are used; extra arguments are ignored.
                DocumentManager.GetInstance().ReplacePrintdefStrings (Range.All, args[0], args[1]);
                }
            }

        /// <summary>
        /// Finds and replaces specified string expressions for all selected Print Definitions in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">String expression, Replacement string expression.</param>
        public static void FindReplaceSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                if (args.Length <= 0)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_SearchStringNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                if (args.Length == 1)
                    {
                    Utilities.DisplayMessage(
                        LocalizableStrings.MESSAGE_InsufficientArgs,
                        LocalizableStrings.MESSAGE_ReplacementStringNotSpecified,
                        UserMessageSeverity.usError);
                    return;
                    }
                DocumentManager.GetInstance().ReplacePrintdefStrings (Range.SelectionSet, args[0], args[1]);
                }
            }

        /// <summary>
        /// Sets print set destination options.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a Solridor printer driver file</param>
        public static void SetPrinterDriver (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_PltcfgFileNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                FileSpec fspec = new FileSpec (cmdLineArgs);
                fspec.AccessMode = FileGetMode.gmReadOnly;
                // The null second argument means no Windows printer name is given along with the
                // driver file.
                bool success = DocumentManager.GetInstance().SetDocumentPrinter (fspec, null);
                if (false == success)
                    {
                    string message = Utilities.FormatString ("MESSAGE_InvalidPltcfgFile", cmdLineArgs);
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                    }
                }
            }

        /// <summary>
        /// Sets print set destination options.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a Windows printer</param>
        public static void SetPrinterName (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // The name is passed through unchecked, including null or empty; validation is
                // left to SetDocumentPrinterName.
                bool success = DocumentManager.GetInstance().SetDocumentPrinterName (cmdLineArgs);
                if (false == success)
                    {
                    string message = Utilities.FormatString ("MESSAGE_InvalidPrinterName", cmdLineArgs);
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                    }
                }
            }

        /// <summary>
        /// Sets the number of copies to create for each print definition in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">Number of copies</param>
        public static void SetPrintCopies (string cmdLineArgs)
            {
            int copies;
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // Input that does not parse as an integer is ignored with no message. Parsed
                // values, including zero or negatives, go through unchecked.
                if (true == int.TryParse (cmdLineArgs, out copies))
                    DocumentManager.GetInstance().SetCopiesOptions (copies);
                }
            }

        /// <summary>
        /// Sets print destination options to send output to a device.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected.</param>
        public static void SetPrintToDevice (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                bool success = DocumentManager.GetInstance().SetPrintToOptions (Destination.Device);
                if (false == success)
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput,
                        LocalizableStrings.MESSAGE_InvalidPrintOption, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Sets print destination options to write output to a file.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected.</param>
        public static void SetPrintToFile (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                bool success = DocumentManager.GetInstance().SetPrintToOptions (Destination.File);
                if (false == success)
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput,
                        LocalizableStrings.MESSAGE_InvalidPrintOption, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Sets print destination options to write output to a file in metafile format.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected.</param>
        public static void SetPrintToMetafile (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                bool success = DocumentManager.GetInstance().SetPrintToOptions (Destination.File_Metafile);
                if (false == success)
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput,
                        LocalizableStrings.MESSAGE_InvalidPrintOption, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Sets print destination options to submit each print definition in the print set as a separate print job.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected.</param>
        public static void SetSubmitAsSeparate (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                bool success = DocumentManager.GetInstance().SetSubmitAsOptions (SubmittalMethod.SeparateJobs);
                if (false == success)
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput,
                        LocalizableStrings.MESSAGE_InvalidPrintOption, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Sets print destination options to submit all print definitions in the print set as a single print job.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected.</param>
        public static void SetSubmitAsSingle (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                IPrinter currentPrinter = DocumentManager.GetInstance().GetDocument().Printer;

                // Submitting as a single job is only attempted for the multi-sheet publisher
                // driver. Other drivers ignore the key-in without a message.
                if (currentPrinter.Driver == PrinterDriver.MultiSheetPublisher)
                    {
                    bool success = DocumentManager.GetInstance().SetSubmitAsOptions (SubmittalMethod.SingleJob);
                    if (false == success)
                        Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput,
                            LocalizableStrings.MESSAGE_InvalidPrintOption, UserMessageSeverity.usError);
                    }
                }
            }

        /// <summary>
        /// Sets the output file name when generating output in a file or metafile format.
        /// </summary>
        /// <param name="cmdLineArgs">Valid Output File Name Expression</param>
        public static void SetOutputFilename (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                if (string.IsNullOrEmpty (cmdLineArgs))
                    {
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                LocalizableStrings.MESSAGE_ExpressionNameNotSpecified,
                                                UserMessageSeverity.usError);
                    return;
                    }

                // Named expressions take precedence over standard ones, as in the rename commands.
                NamedExpression namedNameExprTmp = Utilities.GetNamedExpressionFromName (cmdLineArgs);
                if (null != namedNameExprTmp)
                    {
                    OutputFileNameExpression exprTmp = new OutputFileNameExpression ();
                    exprTmp.ExpressionType = ExpressionType.etNamed;
                    exprTmp.ExpressionName = cmdLineArgs;
                    exprTmp.Expression = namedNameExprTmp.Expression;
                    DocumentManager.GetInstance().GetDocument().OutputFileNameExpression = exprTmp;
                    return;
                    }

                BaseExpression stdExpr = Utilities.GetStandardExpressionFromName (cmdLineArgs, StandardExpressionContext.OutputFileName);
                if (null != stdExpr)
                    {
                    // The as cast yields null when the standard expression is not an output file
                    // name expression, and that null is then assigned.
                    DocumentManager.GetInstance().GetDocument().OutputFileNameExpression = stdExpr as OutputFileNameExpression;
                    return;
                    }

                string message = Utilities.FormatString ("MESSAGE_InvalidExpressionName", cmdLineArgs);
                Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                }
            }

        /// <summary>
        /// Sets the print destination options.
        /// </summary>
        /// <param name="cmdLineArgs">Print Destination</param>
        public static void SetPrintDestination (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                {
                // Only quotes are trimmed; the value is handed to the document manager without any
                // check on its meaning.
                string arg = Utilities.TrimQuotes (cmdLineArgs);

                bool success = DocumentManager.GetInstance().SetPrintDestinationOptions (arg);
                if (false == success)
                    {
                    string message = string.Format (LocalizableStrings.MESSAGE_InvalidInCurrentContext, arg);
                    Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InvalidInput, message, UserMessageSeverity.usError);
                    }
                }
            }
        #endregion

        #region Toolbar Button

        /// <summary>
        /// Shows the preview of the drawings specified by every Print Definition in the print set.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void PreviewAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                DocumentManager.GetInstance().PreviewPrintdefs (Range.All);
            }

        /// <summary>
        /// Shows the preview of the drawings specified by the selected Print Definitions.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void PreviewSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                DocumentManager.GetInstance().PreviewPrintdefs (Range.SelectionSet);
            }

        /// <summary>
        /// Sends output of the drawings specified by every Print Definition in the print set to the print destination.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void PrintAll (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                DocumentManager.GetInstance().PrintPrintdefs (Range.All);
            }

        /// <summary>
        /// Sends output of the drawings specified by the selected Print Definitions to the print destination.
        /// </summary>
        /// <param name="cmdLineArgs">No value is expected</param>
        public static void PrintSelection (string cmdLineArgs)
            {
            if (KeyinCommands.StartBatchPrintApplication() == true)
                DocumentManager.GetInstance().PrintPrintdefs (Range.SelectionSet);
            }

        /// <summary>
        /// Processes commands specified in XML format.
        /// </summary>
        /// <param name="cmdLineArgs">Commands specified using XML format</param>
        public static void ProcessXML (string cmdLineArgs)
            {
            // Unlike the other commands, this one does not start the application itself.
            // AddFilesDialogXML starts it only when the XML is well formed.
            if (string.IsNullOrEmpty (cmdLineArgs) || cmdLineArgs.Trim().Length <= 0)
                return;

            cmdLineArgs = Utilities.GetArgsFromCmdLine (cmdLineArgs);

            try
                {
                XmlDocument xmlDoc = new XmlDocument ();
                // Setting the resolver to null stops the load from fetching external DTDs or
                // entities named in the input.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml (cmdLineArgs);
                XmlElement topNode = xmlDoc.DocumentElement;
                if (null != topNode)
                    {
                    // AddFilesDialog is the only top-level element handled; any other root is
                    // ignored.
                    if (topNode.Name == "AddFilesDialog")
                        AddFilesDialogXML (topNode.ChildNodes);
                    }
                }
            catch
                {
                }
            }
        #endregion

        /// <summary>
        /// Displays Property Publishing Editor accessible from Solridor tasks or keyin mechanism
        /// </summary>
        /// <param name="cmdLineArgs"></param>
        public static void PropertyFilter (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                // This path needs only the host to be running, not the batch print application.
                if (false == app.IsRunning)
                    return;
                }

            PublishingForm form = PublishingForm.GetInstance ();
            if (null == form)
                {
                form = new PublishingForm ();
                form.NewDocument ();
                // AddRef is only called when the form is created, so the application is held by
                // one reference for each publishing form created, not for each time it is shown.
                App.GetInstance ().AddRef ();
                form.ShowForm ();
                // The early return skips Refresh, which only the reuse path performs.
                return;
                }
            else
                {
                form.ShowForm ();
                if (form.WindowState == FormWindowState.Minimized)
                    form.Restore ();
                }

            form.Refresh ();
            }

        /// <summary>
        /// These fields record the printer last applied to the print style editor, so that a
        /// repeated key-in with the same printer does not rebuild it. They are reset whenever a new
        /// editor is created.
        /// </summary>
        static string  s_printStyleEditorPltcfgUfs = string.Empty;
        static string  s_printStyleEditorWindowsPrinterName = string.Empty;
        /// <summary>
        /// Displays the print style editor accessible from Solridor tasks or keyin mechanism.
        /// </summary>
        /// <param name="cmdLineArgs">Optionally specifies the printer by expecting either:
        /// 1. Name of a Solridor printer driver file
        /// 2. Name of a Solridor printer driver file and name of a Windows printer</param>
        public static void PrintStyle_Dialog (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                }

            if (true == app.IsRunning)
                {
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);
                IPrinter currentPrinter = null;

                MultiEditPropertySheet form = MultiEditPropertySheet.GetPrintStyleEditorInstance ();
                if (null == form)
                    {
                    // One reference is added for each newly created editor, matching the
                    // publishing form.
                    App.GetInstance ().AddRef ();
                    s_printStyleEditorPltcfgUfs = string.Empty;
                    s_printStyleEditorWindowsPrinterName = string.Empty;
                    ProviderManager manager = ProviderManager.GetInstance ();
                    IUiDataProvider provider = manager.GetProvider (PrintDefinitionType.pdtCadDefinition);
                    // When no arguments are given, currentPrinter stays null and the editor is
                    // created without a specific printer.
                    if (0 < args.Length)
                        {
                        currentPrinter = Utilities.CreatePrinterFromPltcfgFspec (new FileSpec (args[0]));
                        s_printStyleEditorPltcfgUfs = args[0];
                        // The Windows printer name is only applied to system-printer drivers.
                        // Otherwise it is dropped and not remembered.
                        if (2 == args.Length && true == currentPrinter.IsSystemPrinter)
                            {
                            currentPrinter.SystemPrinterName = args[1];
                            s_printStyleEditorWindowsPrinterName = args[1];
                            }
                        }

                    // Refresh processing is enabled before the editor is created, so it is already
                    // active when the editor first appears.
                    App.GetInstance ().EnablePrintStyleEditorRefreshProcessing (true);

                    provider.CreatePrintStyle (CreatePrintStyleContext.CreatePrintStyle,
                                                CreatePrintStyleDialogContext.PrintStyleEditor,
                                                currentPrinter, null, null);
                    }
                else
                    {
                    form.ShowAsTopLevelForm ();
                    if (form.WindowState == FormWindowState.Minimized)
                        form.Restore ();
                    form.BringToFront ();
                    form.Refresh ();
                    if (1 == args.Length)
                        {
                        // Comparisons are case-insensitive, so "A.PLTCFG" and "a.pltcfg" count as
                        // the same printer and cause no rebuild.
                        if (0 != string.Compare(args[0], s_printStyleEditorPltcfgUfs, true))
                            {
                            currentPrinter = Utilities.CreatePrinterFromPltcfgFspec (new FileSpec (args[0]));
                            form.SetPaperSizePrinter (currentPrinter);
                            s_printStyleEditorPltcfgUfs = args[0];
                            }
                        }
                    else
                    if (2 == args.Length)
                        {
                        // Either value differing triggers a rebuild. If the driver is not a system
                        // printer, the stored Windows name keeps its old value.
                        if (0 != string.Compare(args[0], s_printStyleEditorPltcfgUfs, true) ||
                            0 != string.Compare(args[1], s_printStyleEditorWindowsPrinterName, true))
                            {
                            currentPrinter = Utilities.CreatePrinterFromPltcfgFspec (new FileSpec (args[0]));
                            s_printStyleEditorPltcfgUfs = args[0];
                            if (true == currentPrinter.IsSystemPrinter)
                                {
                                currentPrinter.SystemPrinterName = args[1];
                                s_printStyleEditorWindowsPrinterName = args[1];
                                }
                            form.SetPaperSizePrinter (currentPrinter);
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Changes the printer used to select the paper size in the print style editor, no new print style editor is created.
        /// </summary>
        /// <param name="cmdLineArgs">Name of a Solridor printer driver file and optionally name of a Windows printer</param>
        public static void PrintStyle_PaperSizePrinter (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                }

            if (true == app.IsRunning)
                {
                string[] args = Utilities.ParseCmdLine(cmdLineArgs);

                MultiEditPropertySheet form = MultiEditPropertySheet.GetPrintStyleEditorInstance ();
                // This key-in never creates an editor; it does nothing when none is open.
                if (null == form)
                    return;

                IPrinter currentPrinter = null;
                if (1 == args.Length)
                    {
                    if (0 != string.Compare (args[0], s_printStyleEditorPltcfgUfs, true))
                        {
                        currentPrinter = Utilities.CreatePrinterFromPltcfgFspec (new FileSpec (args[0]));
                        form.SetPaperSizePrinter (currentPrinter);
                        s_printStyleEditorPltcfgUfs = args[0];
                        }
                    }
                else
                if (2 == args.Length)
                    {
                    if (0 != string.Compare(args[0], s_printStyleEditorPltcfgUfs, true) ||
                        0 != string.Compare(args[1], s_printStyleEditorWindowsPrinterName, true))
                        {
                        currentPrinter = Utilities.CreatePrinterFromPltcfgFspec (new FileSpec (args[0]));
                        s_printStyleEditorPltcfgUfs = args[0];
                        // Unlike PrintStyle_Dialog, an empty Windows printer name is not applied
                        // here, so the stored name keeps its last value.
                        if (true == currentPrinter.IsSystemPrinter &&
                            false == string.IsNullOrEmpty(args[1]))
                            {
                            currentPrinter.SystemPrinterName = args[1];
                            s_printStyleEditorWindowsPrinterName = args[1];
                            }
                        form.SetPaperSizePrinter (currentPrinter);
                        }
                    }
                }
            }

        /// <summary>
        /// Imports print styles from an XML file to the Print Style Editor.
        /// </summary>
        /// <param name="cmdLineArgs">Path to an XML file to import from. Note that this command completely
        /// replaces everything shown in the Print Style Editor so if any data has been entered before calling this
        /// command, it will be lost.</param>
        public static void PrintStyle_ImportXmlFile (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                }

            if (true == app.IsRunning)
                {
                string filename = Utilities.TrimQuotes (cmdLineArgs);

                MultiEditPropertySheet form = MultiEditPropertySheet.GetPrintStyleEditorInstance ();
                if (null != form)
                    {
                    // The filename is only checked once an editor exists, so without an editor an
                    // empty argument produces no message.
                    if (string.IsNullOrEmpty (filename))
                        {
                        Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                    LocalizableStrings.MESSAGE_FileNotSpecified,
                                                    UserMessageSeverity.usError);
                        return;
                        }
                    FileSpec fspec = new FileSpec (filename, true);
                    form.ImportPrintStyles (fspec);
                    }
                }
            }

        /// <summary>
        /// Exports print styles from the Print Style Editor to an XML file.
        /// </summary>
        /// <param name="cmdLineArgs">Path to an XML file to export to. If file does not exist, it will be created.
        /// If file exists, anything in the file will be overwritten when this command is called.</param>
        public static void PrintStyle_ExportXmlFile (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                }

            if (true == app.IsRunning)
                {
                string filename = Utilities.TrimQuotes (cmdLineArgs);

                MultiEditPropertySheet form = MultiEditPropertySheet.GetPrintStyleEditorInstance ();
                if (null != form)
                    {
                    // As with import, a missing name is only reported when an editor is open.
                    if (string.IsNullOrEmpty (filename))
                        {
                        Utilities.DisplayMessage (LocalizableStrings.MESSAGE_InsufficientArgs,
                                                    LocalizableStrings.MESSAGE_FileNotSpecified,
                                                    UserMessageSeverity.usError);
                        return;
                        }

                    FileSpec fspec = new FileSpec (filename, true);
                    form.ExportPrintStyles (fspec);
                    }
                }
            }


        /// <summary>
        /// Displays Level and Reference Overrides accessible from Solridor tasks or keyin mechanism
        /// </summary>
        /// <param name="cmdLineArgs"></param>
        public static void PrintOverrides (string cmdLineArgs)
            {
            App app = App.GetInstance ();
            if (false == app.IsRunning)
                {
                app.StartApplication ();
                }

            if (true == app.IsRunning)
                {
                // This reference is taken before the print set is fetched, and the
                // ShutdownApplication call below runs whether or not a set was found.
                App.GetInstance().AddRef ();
                IPrintSet doc = PrintManagerProxy.GetPrintDialogPrintSet ();
                if (null != doc)
                    {
                    // Only the first item of the print dialog's set is edited. The code assumes
                    // the set holds at least one definition.
                    IPrintDefinition printDef = (IPrintDefinition) doc.Items[0];
                    // The overrides are edited on a copy, so cancelling leaves the original
                    // definition unchanged.
                    IPrintDefinition printDefClone = (IPrintDefinition) printDef.Copy (false);
                    IUiDataProvider provider = ProviderManager.GetInstance().GetProvider (printDef);
                    bool bOkayWasPressed = provider.EditProperties (doc.Printer,
                                                                    printDefClone,
                                                                    EditPropertiesDialogContext.LevelReferenceOverrides);
                    if (true == bOkayWasPressed)
                        {
                        ICadPrintDefinition cadPrintDef = printDef as ICadPrintDefinition;
                        ICadPrintDefinition cloneCadPrintDef = printDefClone as ICadPrintDefinition;
                        // Only level and reference overrides are copied back from the clone. Any
                        // other change made to it in the dialog is discarded.
                        cadPrintDef.LevelOverrides = cloneCadPrintDef.LevelOverrides;
                        cadPrintDef.ReferenceOverrides = cloneCadPrintDef.ReferenceOverrides;
                        // The preview is repainted so that the copied overrides show at once.
                        Session.Instance.Keyin ("print paintpreview");
                        }
                    // The clone is closed on both the OK and cancel paths, but an exception thrown
                    // earlier would skip this.
                    printDefClone.Close ();
                    }
                app.ShutdownApplication ();
                }
            }

        }
    }
