/*
 * Abstract base for print set items that print from a source file, holding the source FileSpec,
 * project and user workspace names, a sequence number and an optional override printer. Property
 * access by string goes to the PrintSetItem base first and only then to this class, which also
 * derives folder and set page numbers by walking the parent's items. Output file names and item
 * names come from named expressions stored on the owning print set, evaluated with this definition
 * as context. Changes made through the public setters raise property-change events and set
 * IsModified, while some direct field writes skip the events.
 */
using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using System.Collections.Specialized;


namespace Bentley.MicroStation.Print
{
    public abstract class PrintDefinition : PrintSetItem, IInternalPrintDefinition
    {
        /// <summary>
        /// When null, InternalPrinter falls back to the base class printer.
        /// </summary>
        private IInternalPrinter m_overridePrinter = null;
        protected Bentley.Print.FileSpec m_sourceFspec;
        protected string m_projectWorkspace;
        protected string m_userWorkspace;

        /// <summary>
        /// Read and written only through the Sequence access string; it raises no change event.
        /// </summary>
        protected int m_sequence;

        public PrintDefinition(IPrintSet printSet)
            : base(printSet)
        {
            m_itemType = PrintSetItemType.PrintDefinition;
        }

        #region IInternalPrintDefinition Members

        public abstract PrintDefinitionType PrintDefinitionType { get; }

        public abstract string GetSourceFileSearchPath();

        public abstract bool IsValidSourceFile(Bentley.Print.FileSpec sourceFspec);
        public abstract bool FindSourceHfs(Bentley.Print.FileSpec sourceFspec);

        public abstract bool SourceFileExists(string ufs);

        public abstract bool ApplyPrintStyle(IPrintStyle printStyle);

        public abstract void UpdateFromSource(UpdateFromSourceParams updateParams);

        public abstract void UpdatePostPrinterChange(string propertyName, bool preserveLayout);

        public abstract bool ReassignPrintSet(IPrintSet printSet);

        public abstract bool ResolveHostFileSpecs();

        public abstract void Close();
        #endregion

        #region IPrintDefinition Members

        /// <summary>
        /// Returns false and leaves state untouched if the spec or its Hfs is null. Otherwise it
        /// stores a FileSpec built from the argument and derives the item name from its Hfs. The
        /// settings argument is not used here.
        /// </summary>
        public virtual bool InitializePrintDefinition(Bentley.Print.FileSpec sourceFspec, IPrintStyle settings)
        {
            if (null == sourceFspec || null == sourceFspec.Hfs)
                return false;

            m_sourceFspec = new Bentley.Print.FileSpec(sourceFspec);
            m_name = Bentley.Print.FUTools.GetUfsName(m_sourceFspec.Hfs);

            return true;
        }

        /// <summary>
        /// Source file to print from.
        /// </summary>
        public virtual Bentley.Print.FileSpec SourceFspec
        {
            get { return m_sourceFspec; }
            // Outside deserialization, a new value is accepted only if it can be found on the
            // definition's search path and passes IsValidSourceFile. On either failure the old
            // value is kept.
            set
            {

                // MonikerString may be invalid when IsSet is called, so simply copy the data.
                if (this.IsDeserializeActive)
                {
                    m_sourceFspec = value;
                    return;
                }

                string searchPath = GetSourceFileSearchPath();

                // A failed search raises a user message with the Ufs and the search path, then
                // returns without assigning.
                if (InternalPrintSet.FileManager.SearchForHfs(value, searchPath) == false)
                {
                    string mnemonic = "CantFindFileInPath";
                    Bentley.Print.IUserMessage message = Bentley.Print.PrintTools.BuildErrorMessage(mnemonic, new object[] { value.Ufs, searchPath });
                    this.InvokeUserMessageEvent(message);
                    return;
                }

                if (!IsValidSourceFile(value))
                    return;

                // don't notify listeners if the value hasn't changed.
                bool hasChanged = (m_sourceFspec != null) ? !m_sourceFspec.Equals(value) : true;

                // Assigned even when equal, so the stored object becomes the caller's instance.
                m_sourceFspec = value;
                if (hasChanged)
                {
                    InvokePropertyValueChangedEvent("SourceFspec");
                    IsModified = true;
                }
            }
        }

        public override IDictionary<string, Bentley.Print.FileSpec> AssociatedFileSpecs
        {
            // The result is empty when there is no source spec, otherwise it has a single
            // SourceFspec entry.
            get
            {
                Bentley.Print.FileSpec sourceFspec = this.SourceFspec;
                Dictionary<string, Bentley.Print.FileSpec> dictFspecs = new Dictionary<string, Bentley.Print.FileSpec>();
                if (sourceFspec != null) dictFspecs.Add("SourceFspec", sourceFspec);
                return dictFspecs;
            }
        }

        public virtual string UserWorkspace
        {
            get { return m_userWorkspace; }
            set
            {
                // Plain string comparison, so null and the empty string count as different values
                // and trigger a notification.
                bool hasChanged = m_userWorkspace != value;
                m_userWorkspace = value;
                if (hasChanged)
                {
                    InvokePropertyValueChangedEvent("UserWorkspace");
                    IsModified = true;
                }
            }
        }

        public virtual string ProjectWorkspace
        {
            get { return m_projectWorkspace; }
            set
            {

                bool hasChanged = m_projectWorkspace != value;
                m_projectWorkspace = value;
                if (hasChanged)
                {
                    InvokePropertyValueChangedEvent("ProjectWorkspace");
                    IsModified = true;
                }
            }
        }
        #endregion

        #region IPrintSetItem Members

        /// <summary>
        /// Depth-first count of print definitions that come before the searched item, matched by
        /// Key. On success inOutPrintDefIndex holds that count. For example, with items [A,
        /// Folder{B}, C] and a search for C with recurse, the count goes A→1, B→2, then C matches
        /// with 2. Without recurse the folder is skipped and the count is 1. Items that are neither
        /// definitions nor folders are ignored.
        /// </summary>
        bool GetPrintDefIndex(IPrintSetItem searchPrintDefinition, IPrintSetItems items, bool recurse, ref int inOutPrintDefIndex)
        {
            if (null == items) return false;

            foreach (IPrintSetItem item in items)
            {
                if (item is IPrintDefinition)
                {
                    if (item.Key == searchPrintDefinition.Key)
                        return true;
                    inOutPrintDefIndex++;
                }
                else if (recurse)
                {
                    IFolder folder = item as IFolder;
                    if (null == folder)
                        continue;

                    if (GetPrintDefIndex(searchPrintDefinition, folder.Items, recurse, ref inOutPrintDefIndex))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only if this definition shows up in the parent's definition list before any
        /// IQueryPrintDefinition does. The equality test comes first, so a query definition that is
        /// itself this item still counts as valid. With entireSet false and no parent folder, the
        /// result is false.
        /// </summary>
        bool IsCurrentPageNumberValid(bool entireSet)
        {
            IFolder parent;

            if (!entireSet) // parent may be null
                parent = m_parentFolder;
            else
                parent = m_printSet;

            if (null == parent) return false;
            IList<IPrintDefinition> printDefList = parent.GetPrintDefinitionList(null, true);
            foreach (IPrintDefinition printDef in printDefList)
            {
                if (printDef.Equals(this))
                    return true;

                if (printDef is IQueryPrintDefinition)
                    return false;

            }
            return false;
        }

        /// <summary>
        /// Values from the base class take priority, and this class answers only when the base
        /// returns null. Unknown access strings yield null.
        /// </summary>
        public override object GetPropertyValue(string accessString)
        {
            // delegate to parent
            object parentValue = base.GetPropertyValue(accessString);
            if (null != parentValue)
                return parentValue;

            if (accessString == "SourceFile")
                return (null == m_sourceFspec) ? string.Empty : Bentley.Print.FUTools.RemoveEmbeddedSuffix(m_sourceFspec.Ufs);

            // This is a prefix match, so SourceFspec itself and any longer access string that
            // begins with it come here. The Hfs member is hidden when the print set does not
            // serialize Hfs paths.
            if (string.Compare(accessString, 0, "SourceFspec", 0, "SourceFspec".Length) == 0)
            {
                // don't output hfs path if serialization controlled by totals configuration.
                if (null != InternalPrintSet && !InternalPrintSet.IsFileSpecHfsSerialized)
                {
                    if ("Hfs" == GetStructMemberNameFromAccessString(accessString))
                        return null;
                }
                return GetFileSpecMemberFromAccessString(m_sourceFspec, accessString);
            }

            if (accessString == "ProjectWorkspace")
                return ProjectWorkspace;

            if (accessString == "UserWorkspace")
                return UserWorkspace;

            // A 1-based position among the print definitions directly in the parent, without
            // recursion. For example, two earlier definitions give a count of 2, so the result is
            // 3. It returns 0 when invalid or not found.
            if (accessString == "FolderPrintDefNumber")
            {
                if (!IsCurrentPageNumberValid(false))
                    return 0;

                int folderPageCount = 0;
                IFolder parent = (null == m_parentFolder) ? m_printSet : m_parentFolder;
                if (null != parent && GetPrintDefIndex(this, parent.Items, false, ref folderPageCount))
                    return ++folderPageCount;

                return 0;
            }
            if (accessString == "FolderPrintDefCount")
            {
                if (IsCurrentPageNumberValid(false))
                {
                    IFolder parent = (null == m_parentFolder) ? m_printSet : m_parentFolder;
                    if (null != parent)
                        return parent.GetPrintDefinitionCount(false);
                }
                return 0;
            }

            // Same as FolderPrintDefCount, but it passes true to GetPrintDefinitionCount.
            if (accessString == "FolderPrintDefCountR")
            {
                if (IsCurrentPageNumberValid(false))
                {
                    IFolder parent = (null == m_parentFolder) ? m_printSet : m_parentFolder;
                    if (null != parent)
                        return parent.GetPrintDefinitionCount(true);
                }
                return 0;
            }

            // A 1-based position across the whole print set, recursing into folders, and 0 when
            // the definition comes after a query definition or is not found.
            if (accessString == "SetPrintDefNumber")
            {
                if (!IsCurrentPageNumberValid(true))
                    return 0;

                if (null != m_printSet)
                {
                    int setPageCount = 0;
                    if (GetPrintDefIndex(this, m_printSet.Items, true, ref setPageCount))
                        return ++setPageCount;
                }
                return 0;
            }

            if (accessString == "ParentFolderName")
            {
                // Empty when the item has no parent folder or when its parent is the print set
                // itself.
                return (null == m_parentFolder || null != m_parentFolder as IPrintSet) ? string.Empty : m_parentFolder.Name;
            }

            if (accessString == "Sequence")
            {
                return m_sequence;
            }

            return null;
        }

        /// <summary>
        /// Setters in the base class take priority. The SourceFspec branch returns true even if the
        /// SourceFspec setter then rejects the new spec.
        /// </summary>
        public override bool SetPropertyValue(string accessString, object propertyValue)
        {
            if (base.SetPropertyValue(accessString, propertyValue))
                return true;

            if (string.Compare(accessString, 0, "SourceFspec", 0, "SourceFspec".Length) == 0)
            {
                // Builds a new spec from the current one, changes a single member, and assigns
                // through the property so that search, validation and notification all run.
                Bentley.Print.FileSpec fspec = new Bentley.Print.FileSpec(SourceFspec);
                SetFileSpecMemberFromAccessString(ref fspec, accessString, propertyValue as string);
                SourceFspec = fspec;
                return true;
            }

            if (accessString == "ProjectWorkspace")
            {
                // A value that is not a string becomes null through the as cast.
                ProjectWorkspace = propertyValue as string;
                return true;
            }

            if (accessString == "UserWorkspace")
            {
                UserWorkspace = propertyValue as string;
                return true;
            }

            if (accessString == "Sequence")
            {
                try
                {
                    // A null or non-int value, including a boxed long, throws on the cast. The
                    // exception is swallowed and the method falls through to return false.
                    m_sequence = (int)propertyValue;
                    return true;
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// Evaluates the print set's output file name expression against this definition. It
        /// returns the localized InvalidExpression text when the expression is empty or evaluates
        /// to null, and the localized NoValue text when the result is an empty string.
        /// </summary>
        public virtual string GetOutputFileName()
        {
            string pathExpressionEval = InternalPrintSet.OutputFileNameExpression.Expression;

            if (string.IsNullOrEmpty(pathExpressionEval))
                return PrintFoundationResources.GetLocalizedString("InvalidExpression");

            StringCollection namespaces = new StringCollection();
            namespaces.Add("ConfigVar");      // Named expression: $(ConfigVar:)
            namespaces.Add("PrintDefinition");// Named expression: $(PrintDefinition:)
            namespaces.Add("PrintSet");       // Named expression: $(PrintSet:)
            namespaces.Add("Session");        // Named expression: $(Session:)
            namespaces.Add("System.DateTime");// Named expression: $(DateTime:)
            namespaces.Add("System.Environment");// Named expression: $(Environment:)
            namespaces.Add("System.Math");    // Named expression: $(Math:)
            namespaces.Add("System.Path"); // Named expression: $(System.Path:)
            namespaces.Add("System.String");  // Named expression: $(String:)
            namespaces.Add("Workspace");  // Named expression: $(Workspace:)

            object pathObj = NamedExpressionManager.EvaluateExpression(pathExpressionEval, this, namespaces);
            if (null == pathObj) return PrintFoundationResources.GetLocalizedString("InvalidExpression");

            string path = pathObj.ToString();
            if (path == string.Empty)
                path = PrintFoundationResources.GetLocalizedString("NoValue");
            return path;
        }

        /// <summary>
        /// Three cases. With outputInSourceDirectory, it uses the found source file's device and
        /// directory. A pseudo-file output directory is returned as the spec by itself, with no
        /// file name. Otherwise it joins outputDirectory, the evaluated file name and the printer's
        /// default extension. The printer is used only in the last case.
        /// </summary>
        public virtual Bentley.Print.FileSpec GetOutputFspec(IPrinter printer, bool outputInSourceDirectory, string outputDirectory)
        {
            // may need directory in either location
            if (outputInSourceDirectory)
            {
                string searchPath = GetSourceFileSearchPath();
                // This changes the stored source spec's access mode, not a copy, before the
                // search.
                m_sourceFspec.AccessMode = Bentley.Print.FileGetMode.SearchExistOnly;
                if (!InternalPrintSet.FileManager.SearchForHfs(m_sourceFspec, searchPath))
                {
                    string mnemonic = "CantFindFileInPath";
                    Bentley.Print.IUserMessage message = Bentley.Print.PrintTools.BuildErrorMessage(mnemonic, new object[] { m_sourceFspec.Ufs, searchPath });
                    this.InvokeUserMessageEvent(message);
                    // When the source cannot be found, a user message is raised and null is
                    // returned.
                    return null;
                }
                outputDirectory = Bentley.Print.FUTools.GetUfsDevDir(m_sourceFspec.Hfs);
            }
            else if (outputDirectory != null && Bentley.Print.FUTools.IsPseudoFile(outputDirectory))
            {
                return new Bentley.Print.FileSpec(outputDirectory.ToString(), true);
            }

            string file = GetOutputFileName();
            string lfs = Bentley.Print.FUTools.BuildLfs(null, outputDirectory, file, printer.DefaultExtension, null);

            return new Bentley.Print.FileSpec(lfs, true);
        }

        public virtual int ReplaceStringInAllFspecs(string oldValue, string newValue)
        {
            int valuesChanged = 0;

            // source fspec...
            Bentley.Print.FileSpec fspec = new Bentley.Print.FileSpec(SourceFspec);
            // The replacement is done on a copy, so the stored spec changes only if the setter
            // later accepts it.
            fspec.Ufs = Bentley.Print.FUTools.ReplaceString(fspec.Ufs, oldValue, newValue);
            if (null != fspec.Ufs)
            {
                fspec.AccessMode = Bentley.Print.FileGetMode.SearchExistOnly;
                // Moniker and Hfs are cleared so that the SourceFspec setter resolves the file
                // again from the new Ufs.
                fspec.MonikerString = null;
                fspec.Hfs = null;
                SourceFspec = fspec;
                // The count is 1 whenever the setter accepted the spec, because the stored Ufs
                // then matches. That holds even if the replacement left the text unchanged.
                if (null != SourceFspec && SourceFspec.Ufs == fspec.Ufs)
                    valuesChanged++;
            }

            return valuesChanged;
        }

        public virtual int ReplaceFspecDrivesWithUnc()
        {
            int valuesChanged = 0;
            // The drive-based Ufs is converted to its universal name. If the name differs, it is
            // written straight to the field, bypassing the setter's search and change event, and
            // only IsModified is set. The method returns 0 or 1.
            string unc_path = Bentley.Print.FUTools.GetUniversalName(SourceFspec.Ufs);
            if (unc_path != SourceFspec.Ufs)
            {
                m_sourceFspec.Ufs = unc_path;
                valuesChanged++;
                IsModified = true;
            }

            return valuesChanged;
        }

        /// <summary>
        /// Same evaluation pattern as GetOutputFileName, but it passes no namespace list and
        /// assigns the result to Name instead of returning it.
        /// </summary>
        public virtual void UpdateName()
        {
            PrintDefNameExpression nameExpression = InternalPrintSet.PrintDefNameExpression;

            if (string.IsNullOrEmpty(nameExpression.Expression))
            {
                this.Name = PrintFoundationResources.GetLocalizedString("InvalidExpression");
                return;
            }

            object nameObj = NamedExpressionManager.EvaluateExpression(nameExpression.Expression, this, null);
            if (null == nameObj)
            {
                this.Name = PrintFoundationResources.GetLocalizedString("InvalidExpression");
                return;
            }

            this.Name = nameObj.ToString();
            if (this.Name == string.Empty)
                this.Name = PrintFoundationResources.GetLocalizedString("NoValue");
        }

        public virtual void SetWorkerWorkspaceRequiredOptions()
        {
            // Without a worker proxy the method does nothing.
            WorkerMicroStationProxy proxy = InternalPrintSet.WorkerMicroStationProxy;
            if (null == proxy) return;

            // An empty workspace falls back to the configured environment value and turns
            // HonorWorkspaces off. The user workspace is handled second, so its branch decides the
            // final flag. For example, project set and user empty leaves HonorWorkspaces false.
            if (string.IsNullOrEmpty(m_projectWorkspace))
            {
                proxy.RequiredOptions.ProjectWorkspace = Bentley.Print.PrintTools.CFGetenv("_USTN_PROJECTNAME");
                proxy.RequiredOptions.HonorWorkspaces = false;
            }
            else
            {
                proxy.RequiredOptions.ProjectWorkspace = m_projectWorkspace;
                proxy.RequiredOptions.HonorWorkspaces = true;
            }
            if (string.IsNullOrEmpty(m_userWorkspace))
            {
                proxy.RequiredOptions.UserWorkspace = Bentley.Print.PrintTools.CFGetenv("_USTN_USERNAME");
                proxy.RequiredOptions.HonorWorkspaces = false;
            }
            else
            {
                proxy.RequiredOptions.UserWorkspace = m_userWorkspace;
                proxy.RequiredOptions.HonorWorkspaces = true;
            }
        }
        // Null means use default printer.
        public virtual IPrinter OverridePrinter
        {
            get { return m_overridePrinter; }
            // The explicit cast throws InvalidCastException for a printer that does not implement
            // IInternalPrinter, while null passes through.
            set { m_overridePrinter = (IInternalPrinter)value; }
        }

        public override IInternalPrinter InternalPrinter
        {
            get
            {
                // The override printer, when set, hides the printer that the base class resolves.
                if (null != m_overridePrinter)
                    return m_overridePrinter;
                return base.InternalPrinter;
            }
        }

        #endregion

        #region ICopyable Members

        public virtual IPrintSetItem Copy(bool generateUniqueKey)
        {
            // The base class does the general copying. The copy then gets its own FileSpec, built
            // from this one's source spec. A null from the base class is passed on as null.
            PrintDefinition copy = (PrintDefinition)base.Copy(generateUniqueKey);
            if (null == copy) return null;

            copy.m_sourceFspec = new Bentley.Print.FileSpec(this.m_sourceFspec);
            return copy;
        }
        #endregion
    }
}
