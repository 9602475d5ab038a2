/*
 * Represents a print definition of the KeyedViews type that stores a print style name and a model
 * name for its source design file. Both values live in private fields and are reachable through
 * properties, through the string-keyed GetPropertyValue/SetPropertyValue pair, and through
 * ApplyPrintStyle, which copies them from a print style's KeyedViews section. Source-file lookup,
 * search paths and validity checks are passed on to CadPrintDefinition and
 * QueryPrintDefinitionFactory. The default name is evaluated from the print set's name expression,
 * with fallbacks.
 */
using System;
using System.Collections.Generic;
using Bentley.Internal.MicroStation;
using Bentley.Print;

namespace Bentley.MicroStation.Print
    {
    public sealed class QueryPrintDefinition : PrintDefinition, IQueryPrintDefinition
        {
        /// <summary>
        /// Backing fields that are set through the property setters, except in Copy, which writes
        /// them directly.
        /// </summary>
        private string m_modelName;
        private string m_printStyleName;
        public QueryPrintDefinition (IPrintSet printSet): base (printSet)
            {
            // Schema version 2.0 recorded for this definition type.
            m_currentSchemaMajorVersion = 2;
            m_currentSchemaMinorVersion = 0;
            }
        //==================================================================================
        // IPrintDefinition Implementation
        //==================================================================================
        public override bool InitializePrintDefinition (FileSpec sourceFspec, IPrintStyle settings)
            {
            // Base initialization must succeed before the style's KeyedViews section is applied; a
            // failure in either step returns false.
            if (!base.InitializePrintDefinition (sourceFspec, settings))
                return false;
            return ApplyPrintStyle (settings);
            }
        //
        // GetPropertyValue
        //
        public override object GetPropertyValue (string accessString)
            {
            // Base properties take precedence. Only when the base returns null are the two own
            // names checked, so a base property whose value is null also falls through and ends as
            // null.
            object obj = base.GetPropertyValue (accessString);
            if (null != obj)
                return obj;
            if ("PrintStyleName" == accessString)                return PrintStyleName;
            if ("ModelName" == accessString)                     return ModelName;
            return null;
            }
        //
        // SetPropertyValue
        //
        public override bool SetPropertyValue (string accessString, object propertyValue)
            {
            // The base gets first claim on the access string, and names neither side knows return
            // false.
            if (base.SetPropertyValue (accessString, propertyValue))
                return true;
            if ("PrintStyleName" == accessString)
                {
                // A value that isn't a string is stored as null through the as cast.
                PrintStyleName = propertyValue as string;
                InvokePropertyValueChangedEvent (accessString);
                IsModified = true;
                return true;
                }
            if ("ModelName" == accessString)
                {
                ModelName = propertyValue as string;
                InvokePropertyValueChangedEvent (accessString);
                IsModified = true;
                return true;
                }
            return false;
            }
        //
        // PrintDefinitionType
        //
        public override PrintDefinitionType PrintDefinitionType
            {
            get 
                { 
                return PrintDefinitionType.KeyedViews;
                }
            }
        //==================================================================================
        // IQueryPrintDefinition
        //==================================================================================
        public string PrintStyleName
            {
            get {return m_printStyleName;}
            set
                {
                // Any assignment, even of the same value, raises the change event and marks the
                // definition modified.
                m_printStyleName = value; 
                InvokePropertyValueChangedEvent ("PrintStyleName");
                IsModified = true;
                }
            }
        public string ModelName
            {
            get {return m_modelName;}
            set
                {
                m_modelName = value;
                InvokePropertyValueChangedEvent ("ModelName");
                IsModified = true;
                }
            }
        //==================================================================================
        // IPrintDefinitionInternal Implementation
        //==================================================================================
        // GetSourceFileSearchPath
        //
        public override string GetSourceFileSearchPath ()
            {
            // Uses the same CAD file search path as CadPrintDefinition, which ResolveHostFileSpecs
            // also reports when a file can't be found.
            return CadPrintDefinition.GetCadFileSearchPath();
            }
        //
        // IsValidSourceFile
        //
        public override bool IsValidSourceFile (FileSpec sourceFspec)
            {
            // Validity is decided by QueryPrintDefinitionFactory for this definition's print set.
            return QueryPrintDefinitionFactory.IsValidSourceFile (base.PrintSet, sourceFspec);
            }
        //
        // FindSourceHfs
        //
        public override bool FindSourceHfs (FileSpec sourceFspec)
            {
            return CadPrintDefinition.FindSourceHfs (sourceFspec, InternalPrintSet);
            }
        //
        // FileExists
        //
        public override bool SourceFileExists (string ufs)
            {
            // Wraps the plain path in a new FileSpec, so existence is checked with the same search
            // as FindSourceHfs.
            return CadPrintDefinition.FindSourceHfs (new FileSpec (ufs), InternalPrintSet);
            }
        //==================================================================================
        // IQueryPrintDefinition
        //==================================================================================
        //
        // ApplyPrintStyle
        //
        public override bool ApplyPrintStyle (IPrintStyle printStyle)
            {
            // A null style, or one without a KeyedViews section, returns false and changes
            // nothing.
            if (null == printStyle)
                return false;
            IQueryPrintStyleSection section = (IQueryPrintStyleSection) printStyle.GetSection (PrintStyleSectionType.KeyedViews);
            if (null == section)
                return false;
            // Only the fields the section defines overwrite current values. For example, a section
            // that defines only ModelName leaves PrintStyleName as it was, and each assignment
            // raises its change event.
            if (section.IsPrintStyleNameDefined)
                PrintStyleName = section.PrintStyleName;
            if (section.IsModelNameDefined)
                ModelName = section.ModelName;
            return true;
            }
        public bool AssociatePrintStyle (IPrintStyle inputStyle)
            {
            // A null or unnamed style clears the association and returns false.
            if (null == inputStyle || string.IsNullOrEmpty (inputStyle.Name))
                {
                PrintStyleName = null;
                return false;
                }
            IPrintStyleManager manager = PrintManager.Singleton.CreatePrintStyleManager();
            if (null == manager)
                return false;
            // The name list is fetched before the manager is closed, so the loop below works on
            // the list alone.
            IList<PrintStyleName> printStyleNames = manager.GetPrintStyleNames (true, true);
            manager.Close();
            foreach (PrintStyleName printStyleName in printStyleNames)
                {
                // The match is exact and case-sensitive. If no listed style matches,
                // PrintStyleName keeps its previous value and false is returned.
                if (printStyleName.Name == inputStyle.Name)
                    {
                    PrintStyleName = inputStyle.Name;
                    return true;
                    }
                }
            return false;
            }
        //==================================================================================
        // IQueryPrintDefinitionInternal Implementation
        //==================================================================================
        //
        // UpdateFromSource
        //
        public override void UpdateFromSource (UpdateFromSourceParams updateParams)
            {
            }
        //
        // UpdatePostPrinterChange
        //
        public override void UpdatePostPrinterChange (string propertyName, bool preserveLayout)
            {
            }
        //
        // ReassignPrintSet
        //
        public override bool ReassignPrintSet (IPrintSet printSet)
            {
            // The new set must implement IInternalPrintSet, or the cast throws
            // InvalidCastException.
            m_printSet = (IInternalPrintSet) printSet;
            return true;
            }
        //
        // ResolveHostFileSpecs
        //
        public override bool ResolveHostFileSpecs ()
            {
            string traceMsg = "QueryPrintDefinition.ResolveHostFileSpecs, Name={0}";
            PrintLogger.Trace (traceMsg, Name);
            string          errKeyName;
            IFileManager    fileManager = PrintSet.FileManager;
            // Without a file manager, the source file can't be resolved.
            if (null == fileManager)
                return false;
            // Host may not be able to locate the  CAD file if its path is on the client but not the host
            m_sourceFspec.AccessMode = FileGetMode.Read;
            // Read access mode is set on the stored spec before the search. A failed search raises
            // a user message tagged with this definition's name, giving the file and the search
            // path, and returns false.
            if (!FindSourceHfs (m_sourceFspec))
                {
                errKeyName = "CantFindFileInPath";
                IUserMessage msg = PrintTools.BuildErrorMessage (errKeyName, m_sourceFspec.Ufs, GetSourceFileSearchPath());
                msg.Tag = Name;
                InvokeUserMessageEvent (msg);
                return false;
                }
            return true;
            }
        //==================================================================================
        // IPrintSetItem Implementation
        //==================================================================================
        public IPrintSetItem Copy (bool generateUniqueKey)
            {
            // base.Copy must produce a QueryPrintDefinition for the cast. The two own fields are
            // copied directly, bypassing the setters, so this step raises no change events on the
            // copy.
            QueryPrintDefinition copyPrintDefinition = (QueryPrintDefinition) base.Copy (generateUniqueKey);
            if (null == copyPrintDefinition)
                return null;
            copyPrintDefinition.m_printStyleName = m_printStyleName;
            copyPrintDefinition.m_modelName = m_modelName;
            return copyPrintDefinition;
            }
        //
        // Close - called to close printDefinition
        //
        public override void Close ()
            {
            }
        #region Interface IQueryPrintDefinition Implementation
        //
        // DGNFileModelNames
        //
        public IList<string> DGNFileModelNames
            {
            get
                {
                // Always returns a list, which is empty when there is no source file, no host path
                // or no readable model names.
                if (null == m_sourceFspec)
                    return new List<string>();
                // A clone is used so that building a host path doesn't change the stored source
                // spec.
                FileSpec fspec = m_sourceFspec.Clone();
                if (null == fspec)
                    return new List<string> ();
                // When the clone has no host path yet, the print set's file manager builds one; if
                // it is still empty, the empty list is returned.
                if (String.IsNullOrEmpty (fspec.Hfs) && (null != base.PrintSet))
                    base.PrintSet.FileManager.BuildAndCreateHfs (fspec);
                if (!String.IsNullOrEmpty (fspec.Hfs))
                    {
                    IList<string> modelNames = null;
                    modelNames = PrintFoundation.GetModelNamesFromDGNFile (fspec.Hfs);
                    if (null != modelNames)
                        return modelNames;
                    }
                return new List<string> ();
                }
            }
        #endregion
        //==================================================================================
        // IPrintDefinitionInternal Implementation
        //==================================================================================
        //
        // BeginDeserialize
        //
        public override void  BeginDeserialize ()
            {
            base.BeginDeserialize();
            }
        //
        // EndDeserialize
        //
        public override bool EndDeserialize ()
            {
            return base.EndDeserialize ();
            }
        //
        // CreateDummyPrintDefinition - duplicate this print definition with just the essential parts
        //  for sudy of layout on a template
        //
        public IPrintDefinition CreateDummyPrintDefinition (string masterModelName, string sheetName)
            {
            // The dummy receives only the source file plus the given master model and sheet names,
            // enough to lay out a sheet on a template.
            DummyCadPrintDefinition printDefinition = new DummyCadPrintDefinition (m_printSet);
            printDefinition.SourceFspec = SourceFspec;
            printDefinition.MasterModelName = masterModelName;
            printDefinition.SheetName = sheetName;
            return printDefinition;
            }
        //==================================================================================
        // Update Name
        //==================================================================================
        static string s_defaultNameExpression = "System.Path.GetFileNameWithoutExtension (PrintDefinition.SourceFile)";
        //
        // Update default name
        //
        public override void UpdateName ()
            {
            // Names are resolved in this order: the print set's name expression, then the default
            // expression that takes the source file name without its extension, then the localized
            // NoValue text. For example, a source file site.dgn gives the name site when the set's
            // expression returns null.
            object defaultVal = NamedExpressionManager.EvaluateExpression (InternalPrintSet.PrintDefNameExpression.Expression, this, null);
            if (null == defaultVal)
                defaultVal = NamedExpressionManager.EvaluateExpression (s_defaultNameExpression, this, null);
            // Clearing first means that a null result from both expressions, or one that renders
            // as an empty string, falls through to NoValue.
            Name = "";
            if (null != defaultVal)
                Name = defaultVal.ToString ();
            if (String.IsNullOrEmpty (Name))
                Name = PrintFoundationResources.GetLocalizedString ("NoValue");
            }
        }
    }
