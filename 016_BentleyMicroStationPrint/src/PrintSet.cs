/*
 * Holds a tree of folders and print definitions along with the printer, default print style and
 * naming expressions they share, and drives reading, writing, creating, previewing and publishing
 * them. A set becomes usable once a printer is attached, through InitializeFromPrinter,
 * ReadPrintSetFile or ReadBatchPrintJobFile. Most public members throw
 * ObjectNotInitializedException before that, and again after Close releases the printer. Property
 * access strings map to fields in GetPropertyValue and SetPropertyValue; during ReadPrintSetFile
 * the printer settings land in temporary fields and become a Printer once deserialization
 * succeeds. Publishing and preview run through a short-lived PrintSetPublisher and, when enabled,
 * a worker MicroStation proxy whose messages and status are forwarded to this set's events.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

using Bentley.Print;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.SchemaComparison;
using Bentley.Internal.MicroStation.SchemaMerging;
using Bentley.MicroStation;

// required for batchprint
using Bentley.MicroStation.PrintCadDefinition;

namespace Bentley.MicroStation.Print
{
    //=======================================================================================
    //! The print set class
    //=======================================================================================
    internal sealed class PrintSet : Folder, IInternalPrintSet
    {
        /// <summary>
        /// The printer shared by every print definition in the set, and the one reference the set
        /// holds. InitializeFromPrinter and the Printer setter AddRef the caller's object, while
        /// ReadPrintSetFile keeps the Printer it creates itself. Being non-null is exactly what
        /// IsInitialized reports.
        /// </summary>
        private Printer                     m_printer;
        /// <summary>
        /// Source-file handlers that CreatePrintDefinitions tries in array order;
        /// CreateCadDefinitionsFromQueryDefinition uses only the first one that is a
        /// CadPrintDefinitionFactory.
        /// </summary>
        private PrintDefinitionFactories    m_printDefinitionFactories;
        /// <summary>
        /// Converts items to EC instances for the worker, supplies the schema that is sent to it,
        /// and holds the version that UpdateCurrentSchemaVersion raises. Clear drops both its
        /// deserialized and current schemas.
        /// </summary>
        private PrintSetSchema              m_printSetSchema;
        /// <summary>
        /// When false, InvokeUserMessageEvent discards messages even if handlers are subscribed.
        /// </summary>
        private bool                        m_enableUserMessageEvent;
        /// <summary>
        /// Read only by InitializeFromPrinter and ReadPrintSetFile when they decide whether to
        /// create a worker proxy. It starts true, so it has to be changed before those calls to
        /// make any difference.
        /// </summary>
        private bool                        m_useWorkerMicroStation;
        /// <summary>
        /// Decides whether GetPropertyValue reports the Hfs member of PrinterConfigurationFspec.
        /// SerializePrintSetItemToByteAray forces it on for the length of one serialization and
        /// then restores the saved value.
        /// </summary>
        private bool                        m_isFileSpecHfsSerialized;
        /// <summary>
        /// While true, the IsModified and Name setters ignore assignments, so the set's name and
        /// modified flag stay as they are.
        /// </summary>
        private bool                        m_isConstantMode;
        /// <summary>
        /// Set by Cancel when no publisher is running. ReadBatchPrintJobFile polls it between
        /// design files and between added definitions and resets it when it sees it.
        /// </summary>
        private bool                        m_isCancelled;
        private FileManager                 m_fileManager;
        /// <summary>
        /// Non-null only while Publish or a Preview is running. It is both the busy marker that
        /// rejects overlapping runs and the object that Cancel forwards to.
        /// </summary>
        private PrintSetPublisher           m_printSetPublisher;
        /// <summary>
        /// Merged first into every style built for creating print definitions; set through
        /// DefaultPrintStyle, which also applies it straight away.
        /// </summary>
        private IPrintStyle                 m_defaultPrintStyle;
        private OutputFileNameExpression    m_outputFileNameExpression;
        private PrintDefNameExpression      m_printDefNameExpression;
        /// <summary>
        /// Proxy for the worker MicroStation. CreateWorkerMicroStationProxy creates it when
        /// UseWorkerMicroStation is set, and Dispose terminates it, unhooks it and sets it to null.
        /// </summary>
        private WorkerMicroStationProxy     m_printWorker;

        // temporary during read/write
        private FileSpec                m_deserializedPrncfgFspec;
        /// <summary>
        /// Printer settings captured by SetPropertyValue while ReadPrintSetFile deserializes. They
        /// are turned into a Printer after deserialization and reset to null or Unspecified once
        /// that succeeds.
        /// </summary>
        private PrinterDriverConfigurationType  m_deserializedPrncfgType;
        private string                      m_deserializedSystemPrinterName;

        /// <summary>
        /// Options prepared in the constructor and exposed by WorkerMicroStationRequiredOptions
        /// until a worker exists. CreateWorkerMicroStationProxy clones them into the worker and
        /// then sets this field to null.
        /// </summary>
        MicroStationEngineOptions           m_initialPrintWorkerRequiredOptions;

        /// <summary>
        /// Backing delegates for the four public events. The explicit accessors below combine and
        /// remove handlers here, so the Invoke methods can test for null and call the delegates
        /// directly.
        /// </summary>
        private UserMessageDelegate         OnUserMessageEvent;
        private PreInitializePrintDefinitionDelegate  OnPreInitializePrintDefinitionEvent;
        private OperationStatusDelegate     OnStatusEvent;
        private SelectFileDelegate          OnSelectPltcfgFileEvent;

        /// <summary>
        /// When non-null, InvokeStatusEvent passes each incoming status to PublishingStatus.Copy
        /// and raises OnStatus with this shared object instead of the incoming one.
        /// </summary>
        public PublishingStatus PublishingStatus;

        public event UserMessageDelegate OnUserMessage
        {
            add
            {
                // Delegate.Combine with a null first argument returns the added handler as is, so
                // the first subscription needs no special case.
                OnUserMessageEvent = (UserMessageDelegate)System.Delegate.Combine(OnUserMessageEvent, value);
            }
            remove
            {
                // Delegate.Remove drops the last matching entry from the invocation list and
                // returns null once none remain, which the Invoke methods treat as no subscribers.
                OnUserMessageEvent = (UserMessageDelegate)System.Delegate.Remove(OnUserMessageEvent, value);
            }
        }

        public event PreInitializePrintDefinitionDelegate OnPreInitializePrintDefinition
        {
            add
            {
                OnPreInitializePrintDefinitionEvent = (PreInitializePrintDefinitionDelegate)System.Delegate.Combine(OnPreInitializePrintDefinitionEvent, value);
            }
            remove
            {
                OnPreInitializePrintDefinitionEvent = (PreInitializePrintDefinitionDelegate)System.Delegate.Remove(OnPreInitializePrintDefinitionEvent, value);
            }
        }

        public event OperationStatusDelegate OnStatus
        {
            add
            {
                OnStatusEvent = (OperationStatusDelegate)System.Delegate.Combine(OnStatusEvent, value);
            }
            remove
            {
                OnStatusEvent = (OperationStatusDelegate)System.Delegate.Remove(OnStatusEvent, value);
            }
        }

        public event SelectFileDelegate OnSelectPltcfgFile
        {
            add
            {
                OnSelectPltcfgFileEvent = (SelectFileDelegate)System.Delegate.Combine(OnSelectPltcfgFileEvent, value);
            }
            remove
            {
                OnSelectPltcfgFileEvent = (SelectFileDelegate)System.Delegate.Remove(OnSelectPltcfgFileEvent, value);
            }
        }

        //---------------------------------------------------------------------------------------
        //! Constructor
        //+---------------+---------------+---------------+---------------+---------------+------
        internal PrintSet() : base(null, "")
        {
            // Points the inherited owning-set field at this object, so the root answers like any
            // other item when code asks for its print set.
            m_printSet = this;
            m_itemType = PrintSetItemType.PrintSet;

            // Naming and expressions depend only on localized resources and configuration
            // variables, not on a printer, so the set is complete here but still uninitialized.
            SetNameToUntitled();
            CreateOutputFileNameAndPrintDefExpressions ();

            // Has to run before any worker proxy exists, because CreateWorkerMicroStationProxy
            // clones these options and then discards them.
            CreateInitialPrintWorkerRequiredOptions ();
            m_fileManager = new FileManager (this);
            m_enableUserMessageEvent = true;

            m_useWorkerMicroStation = true;
            m_printDefinitionFactories = new PrintDefinitionFactories ();
            m_printSetSchema = new PrintSetSchema ();

            // Subscribes to PrintFoundation messages. Dispose unsubscribes with the matching false
            // call, so a set keeps receiving those messages until it is closed.
            HookPrintFoundationMessages (true);

            ((PrintManager)PrintManager.Singleton).CreatePrintSetSymbolProviderAndPropertyEnabler ();
            }

        public override IPrintSetItem Copy(bool generateUniqueKey)
        {
            return null;
            }

        public override bool IsModified
            {
            get { return base.IsModified; }
            // Writes are ignored in constant mode; reads always come from the base.
            set { if (!IsConstantMode) base.IsModified = value; }
            }

        //---------------------------------------------------------------------------------------
        //! Create default OutputFileNameExpression and PrintDefNameExpression.
        //+---------------+---------------+---------------+---------------+---------------+------
        private void    CreateOutputFileNameAndPrintDefExpressions ()
            {
            // Both expressions are resolved the same way from their configuration variables. An
            // empty or undefined value selects the built-in standard expression. A value naming a
            // registered NamedExpression selects that named expression and copies its text. Any
            // other value becomes custom expression text.
            m_outputFileNameExpression = new OutputFileNameExpression ();
            // An empty result means the variable is undefined, and the standard expression is used.
            // When the variable is defined, it is first looked up as a named expression; if no
            // such name exists, its text is used as a custom expression.
            string  expressionName = PrintFoundation.ExpandCfgVarNoFmt ("$(MS_PLT_DEFAULT_OUTPUT_FILENAME_EXPRESSION)");

            if (string.IsNullOrEmpty (expressionName))
                {
                m_outputFileNameExpression.ExpressionType = ExpressionType.Standard;
                m_outputFileNameExpression.StandardExpression = StandardOutputFileNameExpression.DocumentAndModelEnvironment;
                m_outputFileNameExpression.Expression = OutputFileNameExpression.GetStandardExpression (m_outputFileNameExpression.StandardExpression);
                }
            else
                {
                // A null result means no expression has that name, so the variable's own text
                // becomes the expression.
                NamedExpression ne = NamedExpressionManager.GetExpressionByName (expressionName);
                if (null == ne)
                    {
                    m_outputFileNameExpression.ExpressionType = ExpressionType.Custom;
                    m_outputFileNameExpression.Expression = expressionName;
                    }
                else
                    {
                    // Both the name and a copy of the named expression's current text are stored.
                    m_outputFileNameExpression.ExpressionType = ExpressionType.Named;
                    m_outputFileNameExpression.ExpressionName = expressionName;
                    m_outputFileNameExpression.Expression = ne.Expression;
                    }
                }

            // Resolved like the output file name expression, with the document-and-model print
            // definition name expression as the standard fallback.
            m_printDefNameExpression = new PrintDefNameExpression ();
            expressionName = PrintFoundation.ExpandCfgVarNoFmt ("$(MS_PLT_DEFAULT_PRINTDEF_NAME_EXPRESSION)");

            if (string.IsNullOrEmpty (expressionName))
                {
                m_printDefNameExpression.ExpressionType = ExpressionType.Standard;
                m_printDefNameExpression.StandardExpression = StandardPrintDefNameExpression.DocumentAndModel;
                m_printDefNameExpression.Expression = PrintDefNameExpression.GetStandardExpression (m_printDefNameExpression.StandardExpression);
                return;
                }
            else
                {
                NamedExpression ne = NamedExpressionManager.GetExpressionByName (expressionName);
                if (null == ne)
                    {
                    m_printDefNameExpression.ExpressionType = ExpressionType.Custom;
                    m_printDefNameExpression.Expression = expressionName;
                    }
                else
                    {
                    m_printDefNameExpression.ExpressionType = ExpressionType.Named;
                    m_printDefNameExpression.ExpressionName = expressionName;
                    m_printDefNameExpression.Expression = ne.Expression;
                    }
                }       
            }

        //---------------------------------------------------------------------------------------
        //! Set the initial MicroStationEngineOptions for the print worker.
        //+---------------+---------------+---------------+---------------+---------------+------
        private void CreateInitialPrintWorkerRequiredOptions ()
            {
            // set some initial options so we don't get prompted about viewport access for every print.
            // Granting a few more views up front avoids a dialog asking the user to confirm
            // access to additional views.

            m_initialPrintWorkerRequiredOptions = new MicroStationEngineOptions ();
            // The default is 100 tasks, kept when the variable is undefined or parses to a
            // negative number. For example, 250 gives 250 and -5 keeps 100. A non-numeric value
            // makes int.TryParse store 0, which passes the check below and gives 0.
            m_initialPrintWorkerRequiredOptions.MaxTasks = 100;

            int maxTasksEx;
            string maxTasksStr = PrintFoundation.ExpandCfgVarNoFmt ("$(MS_PLT_MAX_WORKER_TASKS)");

            if ((null != maxTasksStr) && (0 < maxTasksStr.Length))
                {
                maxTasksEx = 0;
                int.TryParse (maxTasksStr, out maxTasksEx);
                if (maxTasksEx >= 0)
                    m_initialPrintWorkerRequiredOptions.MaxTasks = maxTasksEx;
                }

            }

        //---------------------------------------------------------------------------------------
        //! PrintFoundation messages are sent to this event if we are the only product hooked in.
        //! We forward those messages to our OnUserMessage event.
        //+---------------+---------------+---------------+---------------+---------------+------
        public void HookPrintFoundationMessages (bool value)
            {
            // Each call builds a new delegate, but delegate equality compares target and method,
            // so the removal matches a handler added earlier. Calling with true twice subscribes
            // twice.
            if (value)
                PrintFoundation.OnUserMessage += new UserMessageDelegate (UserMessageHandler);
            else
                PrintFoundation.OnUserMessage -= new UserMessageDelegate (UserMessageHandler);
            }

        //---------------------------------------------------------------------------------------
        //! Private method to set the printSet name to "Untitled" (used for clearing and initializing)
        //+---------------+---------------+---------------+---------------+---------------+------
        private void SetNameToUntitled ()
            {
            // Goes through the Name setter, so in constant mode the name is left unchanged.
            Name = PrintFoundationResources.GetLocalizedString ("Untitled");
            }

        //---------------------------------------------------------------------------------------
        //! Set/Get the print set name preventing recursive setting to nothing
        //+---------------+---------------+---------------+---------------+---------------+------
        public override string Name
            {
            get { return base.Name; }
            // The else belongs to the inner if. In constant mode nothing happens; otherwise null
            // resets the name to the localized untitled text instead of being stored.
            set { if (!IsConstantMode) if (value != null) base.Name = value; else SetNameToUntitled (); }
            }

        /// <summary>
        /// Consulted only when a printer is attached or a file is read, so changing it later does
        /// not add or remove an existing worker.
        /// </summary>
        public bool UseWorkerMicroStation {get {return m_useWorkerMicroStation;} set {m_useWorkerMicroStation = value;}}

        public bool IsInitialized
            {
            // A set counts as initialized exactly while it holds a printer; ReleasePrinter, called
            // from Close, returns it to uninitialized.
            get { return null != m_printer; }
            }

        private void CreateWorkerMicroStationProxy()
            {
            // Builds the proxy from a clone of the initial options and then drops the initial
            // copy, so from here on WorkerMicroStationRequiredOptions returns the worker's own
            // options.
            m_printWorker = new WorkerMicroStationProxy();
            m_printWorker.RequiredOptions = (MicroStationEngineOptions)m_initialPrintWorkerRequiredOptions.Clone();
            m_initialPrintWorkerRequiredOptions = null;

            // DMS integration is set up only when the expansion returns null. Any other result,
            // including an empty string, leaves the worker without a shared DMS connection.
            if (null == PrintFoundation.ExpandCfgVarNoFmt("$(MS_PLT_DISABLE_WORKER_DMS_INTEGRATION)"))
                {
                // Connect the worker MicroStation to the same DMS connection used in this MicroStation.
                // Allow it to share the same data access objects (like SharePoint buffer file) instead
                // of opening its own, as that can cause Windows sharing errors on the buffer file.

                MSDocumentManager mgr = MSDocumentManager.GetInstance ();
                m_printWorker.RequiredOptions.DmsConnectionID = mgr.AddDmsConnection ();
                PrintLogger.Trace ("DocumentManager.AddDmsConnection returned {0}", m_printWorker.RequiredOptions.DmsConnectionID);

                // A plain substring test on the whole command line. When it matches, the DMS
                // session identifier string is passed to the worker as the SharePoint server name.
                if (System.Environment.CommandLine.Contains ("-ws_SP_DOCMGMT"))
                    m_printWorker.RequiredOptions.SharePointServerName = mgr.GetDmsSessionIdString ();
                }


            // Worker messages and status go through the same handlers as this set's own, so
            // subscribers see one stream; Dispose removes both subscriptions.
            m_printWorker.OnUserMessage += new UserMessageDelegate (UserMessageHandler);
            m_printWorker.OnStatus += new OperationStatusDelegate (OperationStatusHandler);
            }

        public bool SendPrintSetSchemaToWorker()
            {
            // Skips the transfer when the worker is usable and already has the schema. Otherwise
            // the current schema is serialized to XML bytes and sent, and any failure returns
            // false. A worker proxy must already exist.
            if (m_printWorker.IsUsable && (true == m_printWorker.PrintSetSchemaHasBeenSent))
                return true;

            byte[]  pSetSchemaBases = SerializePrintSetSchemaToByteAray();
            if (null == pSetSchemaBases)
                return false;

            if (false == m_printWorker.SetPrintSetSchema (pSetSchemaBases))
                return false;
            return true;
            }

            
        public bool SendPrinterToWorker (IPrinter printer)
            {
            // Needs an existing worker proxy and returns whatever the worker reports from
            // SetPrinter.
            return m_printWorker.SetPrinter (printer);
            }

        //---------------------------------------------------------------------------------------
        // Initialize the printset with the printer
        //+---------------+---------------+---------------+---------------+---------------+------
        public bool InitializeFromPrinter (IPrinter printer)
            {
            PrintLogger.PublicAPITrace ("PrintSet.InitializeFromPrinter");

            // An uninitialized printer is rejected before any state changes.
            if (false == printer.IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (printer.GetType()));

            // The set takes its own reference, so the caller stays responsible for releasing its
            // reference, as ReadBatchPrintJobFile does right after this call.
            m_printer = (Printer)printer;
            m_printer.AddRef();
            // Property changes on this printer are forwarded to every print definition through
            // UpdatePostPrinterChange.
            m_printer.OnPropertyValueChanged += new PropertyValueChangedDelegate(OnPrinterPropertyValueChangedHandler);

            // The worker is created only after a printer is attached.
            if (m_useWorkerMicroStation)
                CreateWorkerMicroStationProxy();

            return true;
            }
        
        private void OnPrinterPropertyValueChangedHandler(object source, string propertyName)
            {
            // Events from a printer that is no longer the current one are ignored.
            if (source != m_printer)
                return;

            UpdatePostPrinterChange(propertyName);
            }

        public PrintSetSchema Schema
            {
            get { return m_printSetSchema; }
            }

        public void UpdateCurrentSchemaVersion()
            {
            // Finds the highest major.minor version among all items, this set included, comparing
            // the major first and the minor only within the same major; the floor is 1.1. For
            // example, items at 1.3, 2.0 and 2.1 move the result from 1.1 to 1.3, to 2.0, to 2.1,
            // and a later 1.5 changes nothing.
            int schemaMajorVersion = 1;
            int schemaMinorVersion = 1;

            IList<IPrintSetItem> printSetItems = GetAllPrintSetItems ();
            foreach (IPrintSetItem psi in printSetItems)
                {
                // Items that do not expose schema versions are skipped.
                IInternalPrintSetItem internalPsi = psi as IInternalPrintSetItem;
                if (null == internalPsi)
                    continue;
                if (internalPsi.CurrentSchemaMajorVersion > schemaMajorVersion)
                    {
                    // A higher major also takes that item's minor, even when it is lower than the
                    // current minor.
                    schemaMajorVersion = internalPsi.CurrentSchemaMajorVersion;
                    schemaMinorVersion = internalPsi.CurrentSchemaMinorVersion;
                    continue;
                    }
                if ((internalPsi.CurrentSchemaMajorVersion == schemaMajorVersion) && (internalPsi.CurrentSchemaMinorVersion > schemaMinorVersion))
                    schemaMinorVersion = internalPsi.CurrentSchemaMinorVersion;
                }

            Schema.SetCurrentSchemaVersion (schemaMajorVersion, schemaMinorVersion, false);
            }

        private IList<IPrintSetItem> GetAllPrintSetItems ()
            {
            // Flattens the tree breadth-first by appending each folder's children to the list
            // being walked. The loop reads Count on every pass, so appended items are visited too.
            // For example, a set holding folder A, which contains definition X, and definition Y
            // yields the set, A, Y, X.
            IList<IPrintSetItem> psItems = new List<IPrintSetItem>();
            psItems.Add (this);

            for (int i=0; i<psItems.Count; i++)
                {
                IFolder folder = psItems[i] as IFolder;
                if (null != folder)
                    {
                    foreach (IPrintSetItem item in folder.Items)
                        psItems.Add (item);
                    }
                }

            return psItems;
            }


        //---------------------------------------------------------------------------------------
        //! Get/Set the print set output filename expression.
        //+---------------+---------------+---------------+---------------+---------------+------
        public OutputFileNameExpression OutputFileNameExpression
            {
            get { return m_outputFileNameExpression; }
            // Replaces the shared expression object and marks the set modified, unless constant
            // mode is on.
            set { m_outputFileNameExpression = value; IsModified = true; }
            }

        //---------------------------------------------------------------------------------------
        //! Get/Set the print set printdef name expression.
        //+---------------+---------------+---------------+---------------+---------------+------
        public PrintDefNameExpression PrintDefNameExpression
            {
            get { return m_printDefNameExpression; }
            // Replaces the shared expression object and marks the set modified, unless constant
            // mode is on.
            set { m_printDefNameExpression = value; IsModified = true; }
            }

        /// <summary>
        /// Base Folder properties are tried first and win whenever they return non-null. Only then
        /// are the print set's own access strings checked, and any unrecognized string yields null.
        /// </summary>
        public override object GetPropertyValue (string accessString)
            {
            //  For Folders
            object value = base.GetPropertyValue (accessString);
            if (null != value)
                return value;

            // Property : PrintSet.PrinterConfigurationFile
            if (accessString == "PrinterConfigurationFile")
                {
                // Without a printer or configuration file the value is an empty string rather than
                // null.
                if ((m_printer == null) || (m_printer.PrncfgFspec == null))
                    return string.Empty;
                return m_printer.PrncfgFspec.Ufs;
                }

            // Properties : PrintSet.PrinterConfigurationFspec and its members
            if (0 == string.Compare (accessString, 0, "PrinterConfigurationFspec", 0, "PrinterConfigurationFspec".Length))
                {
                // The Hfs member reads as null unless IsFileSpecHfsSerialized is set, for example
                // while SerializePrintSetItemToByteAray has it forced on.
                if (!IsFileSpecHfsSerialized && PrintSetItem.GetStructMemberNameFromAccessString (accessString) == "Hfs")
                    return null;
                if (m_printer == null)
                    return null;
                return base.GetFileSpecMemberFromAccessString (m_printer.PrncfgFspec, accessString);
                }

            // Property : PrintSet.PrinterConfigurationType
            if (accessString == "PrinterConfigurationType")
                {
                PrinterDriverConfigurationType printerDriverConfigurationType;

                // Without a printer the type reads as Unspecified instead of null.
                if (m_printer == null)
                    printerDriverConfigurationType = PrinterDriverConfigurationType.Unspecified;
                else
                    printerDriverConfigurationType = m_printer.PrncfgType;
                return printerDriverConfigurationType;
                }

            // Property : PrintSet.PrintFileExtension
            if (accessString == "PrintFileExtension")
                {
                if (m_printer == null)
                    return null;
                return m_printer.DefaultExtension;
                }

            // Property : PrintSet.SystemPrinterName
            if (accessString == "SystemPrinterName")
                {
                if (m_printer == null)
                    return null;
                return m_printer.SystemPrinterName;
                }

            // Property : PrintSet.OutputFnameExpr
            if (accessString == "OutputFnameExpr")
                return m_outputFileNameExpression.Expression;

            // Property : PrintSet.OutputFnameExprType
            if (accessString == "OutputFnameExprType")
                return m_outputFileNameExpression.ExpressionType;

            // Property : PrintSet.OutputFnameExprStd
            if (accessString == "OutputFnameExprStd")
                return m_outputFileNameExpression.StandardExpression;

            // Property : PrintSet.OutputFnameExprName
            if (accessString == "OutputFnameExprName")
                return m_outputFileNameExpression.ExpressionName;

            // Property : PrintSet.PrintDefNameExpr
            if (accessString == "PrintDefNameExpr")
                return m_printDefNameExpression.Expression;

            // Property : PrintSet.PrintDefNameExprType
            if (accessString == "PrintDefNameExprType")
                return m_printDefNameExpression.ExpressionType;

            // Property : PrintSet.PrintDefNameExprStd
            if (accessString == "PrintDefNameExprStd")
                return m_printDefNameExpression.StandardExpression;

            // Property : PrintSet.PrintDefNameExprName
            if (accessString == "PrintDefNameExprName")
                return m_printDefNameExpression.ExpressionName;

            // Unrecognized access strings return null, the same value the base uses to signal a
            // miss above.
            return null;
            }

        /// <summary>
        /// Mirrors GetPropertyValue for writing: the base is tried first, and true means handled.
        /// Printer values are not applied to a printer but stored in the m_deserialized fields for
        /// ReadPrintSetFile, while expression values go straight into the current expression
        /// objects. PrinterConfigurationFile and PrintFileExtension have no branch here, so setting
        /// them returns false.
        /// </summary>
        public override bool SetPropertyValue (string accessString, object propertyValue)
            {
            // For Folders
            if (base.SetPropertyValue (accessString, propertyValue))
                return true;

            // Properties : PrintSet.PrinterConfigurationFspec and its members
            if (0 == string.Compare (accessString, 0, "PrinterConfigurationFspec", 0, "PrinterConfigurationFspec".Length))
                {
                // Each member is written into the temporary FileSpec by reference; a non-string
                // value arrives as null through the as cast.
                base.SetFileSpecMemberFromAccessString (ref m_deserializedPrncfgFspec, accessString, propertyValue as string);
                return true;
                }

            // Property : PrintSet.PrinterConfigurationType
            if (accessString == "PrinterConfigurationType")
                {
                // The enum is unboxed directly, so a null or differently typed value throws
                // instead of being ignored.
                m_deserializedPrncfgType = (PrinterDriverConfigurationType)propertyValue;
                return true;
                }

            // Property : PrintSet.SystemPrinterName
            if (accessString == "SystemPrinterName")
                {
                m_deserializedSystemPrinterName = propertyValue as string;
                return true;
                }

            // Property : PrintSet.OutputFnameExpr
            if (accessString == "OutputFnameExpr")
                {
                // Writes into the existing expression object without marking the set modified,
                // unlike the OutputFileNameExpression setter.
                m_outputFileNameExpression.Expression = propertyValue as string;
                return true;
                }

            // Property : PrintSet.OutputFnameExprType
            if (accessString == "OutputFnameExprType")
                {
                m_outputFileNameExpression.ExpressionType = (ExpressionType)propertyValue;
                return true;
                }

            // Property : PrintSet.OutputFnameExprStd
            if (accessString == "OutputFnameExprStd")
                {
                m_outputFileNameExpression.StandardExpression = (StandardOutputFileNameExpression)propertyValue;
                return true;
                }

            // Property : PrintSet.OutputFnameExprName
            if (accessString == "OutputFnameExprName")
                {
                m_outputFileNameExpression.ExpressionName = propertyValue as string;
                return true;
                }

            // Property : PrintSet.PrintDefNameExpr
            if (accessString == "PrintDefNameExpr")
                {
                m_printDefNameExpression.Expression = propertyValue as string;
                return true;
                }

            // Property : PrintSet.PrintDefNameExprType
            if (accessString == "PrintDefNameExprType")
                {
                m_printDefNameExpression.ExpressionType = (ExpressionType)propertyValue;
                return true;
                }

            // Property : PrintSet.PrintDefNameExprStd
            if (accessString == "PrintDefNameExprStd")
                {
                m_printDefNameExpression.StandardExpression = (StandardPrintDefNameExpression)propertyValue;
                return true;
                }

            // Property : PrintSet.PrintDefNameExprName
            if (accessString == "PrintDefNameExprName")
                {
                m_printDefNameExpression.ExpressionName = propertyValue as string;
                return true;
                }

            // False tells callers that the access string is not a print set property.
            return false;
            }

        public Guid GetNewItemKey ()
            {
            // Each call returns a fresh random GUID; it is not checked against existing keys.
            return Guid.NewGuid ();
            }

        public bool IsFileSpecHfsSerialized {get {return m_isFileSpecHfsSerialized;} set {m_isFileSpecHfsSerialized = value;}}

        public bool IsConstantMode {get {return m_isConstantMode;} set {m_isConstantMode = value;}}

        //---------------------------------------------------------------------------------------
        //! Get the MicroStationEngineOptions for the print worker.
        //+---------------+---------------+---------------+---------------+---------------+------
        public MicroStationEngineOptions WorkerMicroStationRequiredOptions
            {
            // Before a worker exists this returns the initial options object, so changes made
            // through it are carried into the worker when it is cloned. Afterwards it returns the
            // worker's live options.
            get { return (null != m_printWorker) ? m_printWorker.RequiredOptions : m_initialPrintWorkerRequiredOptions; }
            }

        public WorkerMicroStationProxy WorkerMicroStationProxy  {get {return m_printWorker;}}
        public IFileManager FileManager         {get {return m_fileManager;}}
        public IPrintDefinitionFactory[] PrintDefinitionFactories {get {return m_printDefinitionFactories.Factories;}}


        public IPrinter Printer
            {
            get
                {
                // Both accessors require a printer to be attached already; the first one comes
                // from InitializeFromPrinter or a file read, not from this setter.
                if (!IsInitialized)
                    throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));
                return m_printer;
                }
            set
                {
                if (!IsInitialized)
                    throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));
                // The incoming printer must be initialized too.
                if (!value.IsInitialized)
                    throw ThrowingPolicy.Apply (new ObjectNotInitializedException (((Printer)value).GetType()));

                // release the print worker printer
                if (null != m_printWorker)
                    m_printWorker.SetPrinter((IPrinter) null);

                // The order matters. The worker's printer is released first, and the new printer
                // is referenced and hooked before items are updated. The old printer is released
                // only at the end, after the print style step.
                IPrinter oldPrinter = m_printer;
                m_printer = (Printer)value;
                m_printer.AddRef();
                m_printer.OnPropertyValueChanged += new PropertyValueChangedDelegate(OnPrinterPropertyValueChangedHandler);

                // Every print definition is told that the printer changed, with Printer as the
                // property name.
                UpdatePostPrinterChange ("Printer");
                
                // apply the print style but do not override our settings with the print style settings: 
                // the print style may only contain partial printer settings
                if (m_printer.PrintStyle != null)
                    ApplyPrintStyle (m_printer.PrintStyle);
                
                // Drops the set's reference to the previous printer. The caller keeps its own
                // reference to the new one, which ApplyPrintStyle, for example, releases right
                // after assigning.
                oldPrinter.Release();                     // we addref'ed the new printer, released the old

                // Marks the set modified unless constant mode is on.
                IsModified = true;
                }
            }

        /// <summary>
        /// Runs both for a full printer swap and for any property change on the current printer.
        /// The worker's printer is cleared so the worker no longer holds the old settings.
        /// </summary>
        private void UpdatePostPrinterChange (string printerPropertyName)
            {
            // release the print worker printer
            if (null != m_printWorker)
                m_printWorker.SetPrinter((IPrinter) null);

            UpdatePostPrinterChangeFolder(this, printerPropertyName);
            }
        
        /// <summary>
        /// Recurses into nested folders and calls UpdatePostPrinterChange on each print definition
        /// with false as its second argument; other item types are left alone.
        /// </summary>
        private static void UpdatePostPrinterChangeFolder (IFolder folder, string printerPropertyName)
            {
            foreach (IPrintSetItem item in folder.Items)
                {
                switch (item.ItemType)
                    {
                case PrintSetItemType.Folder: UpdatePostPrinterChangeFolder ((IFolder)item, printerPropertyName); break;
                case PrintSetItemType.PrintDefinition: ((IInternalPrintDefinition)item).UpdatePostPrinterChange (printerPropertyName, false); break;
                    }
                }
            }

        /*---------------------------------------------------------------------------------**//**
        Create and return a list of IPrintDefinitions that result from the print set query definition.
        Create a temporary IPrintDefinition for the print set query definition.
        Create a temporary PrintStyle =
        0) Start with default print style for DgnModel
        1) If user supplied a print style, merge it.
        2) Apply the overall print style mode (constant, json or none).
        3) Apply the print style overall scale, width, etc. if printing to a template or json print style.
        4) Use temporary print style and temporary print definition to create a collection of print definitions
        +---------------+---------------+---------------+-----------------+---------------+---------*/
        public IList<IPrintDefinition> CreateCadDefinitionsFromQueryDefinition 
            (
            IQueryPrintDefinition queryDefinition, 
            IList<IPrintStyle> printStyles
            )
            {
            // create a temporary print definition
            if (null == queryDefinition || false == ((IInternalPrintDefinition)queryDefinition).ResolveHostFileSpecs ())
                return null;

            // if no print styles were supplied, get them from the print style manager
            if (null == printStyles)
                {
                // A null print style list is replaced by the print style manager's list, and the
                // manager is closed once the list is fetched.
                IPrintStyleManager printStyleManager = new PrintStyleManager ();
                printStyles = printStyleManager.GetPrintStyles (true, true);
                printStyleManager.Close ();
                }

            // if user specified a print style, search for it
            IPrintStyle printStyle = null;
            // The comparison is ordinal and case-sensitive. A name not found in printStyles ends at
            // the check below with an error message and a null result; a query with no print
            // style name continues without a named style.
            if (false == string.IsNullOrEmpty (queryDefinition.PrintStyleName))
                {
                foreach (IPrintStyle searchStyle in printStyles)
                    {
                    if (0 == string.Compare (searchStyle.Name, queryDefinition.PrintStyleName, false))
                        {
                        printStyle = searchStyle;
                        break;
                        }
                    }
                }

            if ((null == printStyle) && (false == string.IsNullOrEmpty (queryDefinition.PrintStyleName)))
                {
                object[] args = new object[2] {queryDefinition.PrintStyleName, queryDefinition.Name};
                IUserMessage userMessage = PrintFoundation.BuildErrorMessage ("PrintDefinitionPrintStyleNotFound", args);
                InvokeUserMessageEvent (userMessage);
                return null;
                }

            // create the print style that we're going to use for bulk printing
            IPrintStyle queryPrintStyle = null;
            // Builds the working style by merging, in this order, the set's default style, the
            // printer's style and the named style, skipping any that are null. DefaultPrintStyle
            // throws ObjectNotInitializedException when no printer is attached, so an
            // uninitialized set fails here.
            if (null != DefaultPrintStyle || null != m_printer.PrintStyle || null != printStyle) 
                {
                queryPrintStyle = PrintManager.Singleton.CreatePrintStyle ();
                if (null != DefaultPrintStyle)
                    queryPrintStyle.Merge (DefaultPrintStyle);
                if (null != m_printer.PrintStyle)  // printer.PrintStyle may be null for drivers that don't support print styles (like Adobe PDF Converter)
                    queryPrintStyle.Merge (m_printer.PrintStyle);
                if (null != printStyle)
                    queryPrintStyle.Merge (printStyle);
                }

            // With none of the three styles present, an empty style is created so the code below
            // always has one to configure.
            if (null == queryPrintStyle)
                queryPrintStyle = PrintManager.Singleton.CreatePrintStyle ();

            if (null != queryPrintStyle)
                {
                // A CAD section is guaranteed, so the model and mode settings below always have a
                // place to go.
                if (!queryPrintStyle.SectionExists (PrintStyleSectionType.CadPrintStyleSection))
                    queryPrintStyle.AddSection (PrintStyleSectionType.CadPrintStyleSection);
                }


            // use the model name specified by the print definition query.
            // it will override anything we resolve from the user job settings.
            if (false == string.IsNullOrEmpty (queryDefinition.ModelName))
                {
                // A model name on the query wins. The CAD section is switched to the
                // specified-models mode with that single name, which replaces any names the styles
                // supplied.
                ICadPrintStyleSection cadSection = (ICadPrintStyleSection)queryPrintStyle.GetSection (PrintStyleSectionType.CadPrintStyleSection);
                if (null != cadSection)
                    {
                    cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.FromSpecifiedModelNames;
                    cadSection.ModelNames.Clear ();
                    cadSection.ModelNames.Add (queryDefinition.ModelName);
                    cadSection.SetModelNamesModified ();
                    }
                }
            else
                {
                // resolve the print def creation mode
                ICadPrintStyleSection cadSection = (ICadPrintStyleSection)queryPrintStyle.GetSection (PrintStyleSectionType.CadPrintStyleSection);
                if ((null != cadSection) && (!cadSection.IsPrintDefsCreationFromModelModeDefined))  // the print style my have defined it, in which case, we will use that
                    {
                    // The foundation preferences value applies only when no merged style defined
                    // the mode. The preference is cast to the mode enum and only the four listed
                    // values are copied; any other value leaves the mode undefined.
                    IFoundationPreferences fp = PrintManager.Singleton.GetFoundationPreferences();
                    if (null != fp)
                        {
                        switch ((PrintDefsCreationFromModelMode)fp.PrintDefsCreationFromModelMode)
                            {
                            case PrintDefsCreationFromModelMode.ActiveModelOnly:  
                                { 
                                cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.ActiveModelOnly; 
                                break; 
                                }
                            case PrintDefsCreationFromModelMode.FromDialog:
                                {
                                cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.FromDialog; 
                                break;
                                }
                            case PrintDefsCreationFromModelMode.FromLastSelected:
                                {
                                cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.FromLastSelected; 
                                break;
                                }
                            case PrintDefsCreationFromModelMode.FromSelected:
                                {
                                cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.FromSelected; 
                                break;
                                }
                            default: break;
                            }
                        }
                    }
                }


            // create a temporary print def factory
            CadPrintDefinitionFactory cadPrintDefinitionFactory = null;
            // The first factory that is a CadPrintDefinitionFactory is used; other factory types
            // are ignored here.
            foreach (IInternalPrintDefinitionFactory factory in m_printDefinitionFactories.Factories)
                {
                cadPrintDefinitionFactory = factory as CadPrintDefinitionFactory;
                if (null != cadPrintDefinitionFactory)
                    break;
                }

            // No CAD factory, or a source file it rejects, ends with null and no user message.
            if (null == cadPrintDefinitionFactory || false == CadPrintDefinitionFactory.IsValidSourceFile (this, queryDefinition.SourceFspec))
                return null;

            // create a temporary print definition from the query definition
            IInternalPrintDefinition tempPrintDef = cadPrintDefinitionFactory.CreateUninitializedPrintDefinition (this);
            if (null == tempPrintDef)
                return null;

            // A PreInitializePrintDefinition subscriber that returns false or throws vetoes the
            // query, and null is returned.
            if (false == InvokePreInitializePrintDefinitionEvent (tempPrintDef, queryDefinition.SourceFspec))
                return null;

            // One OperationStatus object is reused for the start and finish reports. Only its text
            // changes, and both texts name the source file.
            OperationStatus operationStatus = new OperationStatus ()  { StatusText = PrintFoundationResources.FormatString("PrintStatusCreatingPrintDefs", new object[]{queryDefinition.SourceFspec.Ufs})};
            InvokeStatusEvent(operationStatus);

            // create any print definitions based on print set query definition, using temp print def as a template
            IInternalPrintDefinition[] tempCreatedPrintDefs = null;
            // The temporary definition serves only as a template and is closed once the factory
            // has produced the real definitions.
            tempCreatedPrintDefs = cadPrintDefinitionFactory.CreateInitializedPrintDefinitions(tempPrintDef, queryDefinition.SourceFspec, queryPrintStyle);
            tempPrintDef.Close();

            // A null factory result becomes an empty list, without a finished status. So null from
            // this method means a failure before creation, while an empty list means nothing was
            // created.
            if (null == tempCreatedPrintDefs)
                return new List<IPrintDefinition>();

            IList<IPrintDefinition> results = new List<IPrintDefinition> (tempCreatedPrintDefs);

            operationStatus.StatusText = PrintFoundationResources.FormatString ("PrintStatusFinishedCreatingPrintDefs", new object[]{queryDefinition.SourceFspec.Ufs});
            InvokeStatusEvent(operationStatus);

            return results;
            }

        public IPrintDefinition[] CreatePrintDefinitions (FileSpec sourceFspec, IPrintStyle printStyle)
            {
            PrintLogger.PublicAPITrace ("PrintSet.CreatePrintDefinitions ({0})", sourceFspec.Ufs);
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            IPrintStyle printStyleResult = null;
            // The style merge matches the query path, but when no style is present the factories
            // receive null instead of an empty style.
            if (null != DefaultPrintStyle || null != m_printer.PrintStyle || null != printStyle) 
                {
                printStyleResult = PrintManager.Singleton.CreatePrintStyle();
                if (null != DefaultPrintStyle)
                    printStyleResult.Merge (DefaultPrintStyle);

                if (null != m_printer.PrintStyle)       // printer.PrintStyle may be null for devices like Adobe Converter
                    printStyleResult.Merge (m_printer.PrintStyle);

                if (null != printStyle)
                    printStyleResult.Merge (printStyle);
                }

            // Factories are tried in order. The first one that accepts the source, yields an
            // uninitialized definition and is not vetoed by PreInitializePrintDefinition produces
            // the result, even if that result is null. A vetoed or failed factory lets the loop
            // move on to the next one.
            bool atLeastOneFactoryToHandleIt = false;
            foreach (IInternalPrintDefinitionFactory printDefFactory in m_printDefinitionFactories.Factories)
                {
                
                if (printDefFactory.CanCreateFromSourceFspec (this, sourceFspec))
                    {
                    atLeastOneFactoryToHandleIt = true;

                    IInternalPrintDefinition uninitialPrintDefinition = printDefFactory.CreateUninitializedPrintDefinition (this);
                    if (null != uninitialPrintDefinition && InvokePreInitializePrintDefinitionEvent (uninitialPrintDefinition, sourceFspec))
                        {
                        OperationStatus operationStatus = new OperationStatus ()  { StatusText = PrintFoundationResources.FormatString("PrintStatusCreatingPrintDefs", new object[]{sourceFspec.Ufs})};
                        InvokeStatusEvent(operationStatus);

                        IInternalPrintDefinition[] printDefinitions = null;
                        printDefinitions = printDefFactory.CreateInitializedPrintDefinitions (uninitialPrintDefinition, sourceFspec, printStyleResult);
                        uninitialPrintDefinition.Close();

                        operationStatus.StatusText = PrintFoundationResources.FormatString ("PrintStatusFinishedCreatingPrintDefs", new object[]{sourceFspec.Ufs});
                        InvokeStatusEvent(operationStatus);

                        return printDefinitions;
                        }
                    }
                }

            // The unrecognized-source message is sent only when no factory accepted the file. If
            // some accepted it but all were vetoed or failed, null comes back without a message.
            if (!atLeastOneFactoryToHandleIt)
                InvokeUserMessageEvent (PrintFoundation.BuildErrorMessage ("_UnrecognizedSourceFile", new object[]{sourceFspec.Ufs}));

            return null;
            }

        public IPrintDefinition CreatePrintDefinition (IPrintDefinition sourcePrintDefinition)
            {
            PrintLogger.PublicAPITrace ("PrintSet.CreatePrintDefinition");
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            // The copy is made with generateUniqueKey false and then reassigned to the owning
            // print set. When reassignment fails, the copy is closed and null is returned.
            IPrintDefinition printDef = (IPrintDefinition)sourcePrintDefinition.Copy (false);
            if (null == printDef)
                {
                return null;
                }
            if (! ((IInternalPrintDefinition)printDef).ReassignPrintSet (base.PrintSet))
                {
                printDef.Close();
                return null;
                }
            return printDef;
            }

        public IFolder CreateFolder (string folderName)
            {
            PrintLogger.PublicAPITrace ("PrintSet.CreateFolder ({0})", folderName);
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            // Returns a new folder constructed with this set as its owner.
            return new Folder (this, folderName);
            }

        /// <summary>
        /// Walks the folder tree depth-first and keys each match by its simple name or, with
        /// useFullName, by GetFullName with the separator. A null regex accepts every definition.
        /// Dictionary.Add throws ArgumentException when two matches produce the same key, so
        /// duplicate simple names need useFullName to be told apart.
        /// </summary>
        private static void FindPrintDefinitionsByNameHelper(IFolder folder, Regex regEx, bool useFullName, string fullNameSeparator, Dictionary<string, IPrintDefinition> printDefinitionMatches)
            {
            foreach (IPrintSetItem curr in folder.Items)
                {
                switch (curr.ItemType)
                    {
                    case PrintSetItemType.Folder:
                        IFolder nextFolder = (IFolder)curr;
                        FindPrintDefinitionsByNameHelper (nextFolder, regEx, useFullName, fullNameSeparator, printDefinitionMatches);
                        break;

                    case PrintSetItemType.PrintDefinition:
                        IPrintDefinition printDef = (IPrintDefinition)curr;
                        string printDefName = useFullName ? curr.GetFullName (fullNameSeparator) : curr.Name;
                        if (null == regEx)
                            printDefinitionMatches.Add (printDefName, printDef);
                        else if (regEx.IsMatch (printDefName))
                            printDefinitionMatches.Add (printDefName, printDef); 
                        break;
                    }
                }
            }

        public Dictionary<string, IPrintDefinition> FindPrintDefinitionsByName (IFolder searchFolder, string searchPattern, bool useFullName, string fullNameSeparator)
            {
            PrintLogger.PublicAPITrace ("PrintSet.FindPrintDefinitionsByName");
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            IFolder startFolder;
            Dictionary<string, IPrintDefinition> printDefsHits = new Dictionary<string, IPrintDefinition>();
            // A null search folder starts the search at the set's root.
            if (null != searchFolder)
                startFolder = searchFolder;
            else
                startFolder = this;

            // A null or empty pattern lists every print definition under the start folder.
            if (string.IsNullOrEmpty (searchPattern))
                {
                FindPrintDefinitionsByNameHelper (startFolder, null, useFullName, fullNameSeparator, printDefsHits);
                }
            else
                {
                // The pattern is unanchored, so IsMatch succeeds on any substring; for example,
                // pattern A1 matches Sheet-A1-Plan. An invalid pattern makes the Regex constructor
                // throw.
                Regex regEx = new Regex (searchPattern);
                FindPrintDefinitionsByNameHelper (startFolder, regEx, useFullName, fullNameSeparator, printDefsHits);
                }

            return printDefsHits;
            }

        public bool WritePrintSetFile (FileSpec psetFspec, bool incremental)
            {
            PrintLogger.PublicAPITrace ("PrintSet.WritePrintSetFile ({0}, {1})", psetFspec.Ufs, incremental);
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            // BuildAndCreateHfs must produce a host path first; a failure reports FileCreateError
            // with the user path.
            if (!m_fileManager.BuildAndCreateHfs (psetFspec))
                {
                InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileCreateError", new object[]{psetFspec.Ufs}));
                return false;
                }
            // Incremental writing falls back to a full write when no file exists yet at the host
            // path.
            if (incremental && !File.Exists (psetFspec.Hfs))
                incremental = false;

            // set the printSet name (may be different than the VBA printset name)
            Name = Bentley.Print.FUTools.GetUfsName (psetFspec.Ufs);

            PrintSetOpc printSetOpc = new PrintSetOpc ();

            // serialize the print set (this serializes all of the folders)
            if (false == printSetOpc.Serialize (this, psetFspec, incremental))
                {
                // A serialization failure reports FileWriteError with the host path and skips the
                // end-of-serialize steps.
                InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileWriteError", new object[]{psetFspec.Hfs}));
                return false;
                }

            // After a successful write, every item gets EndSerialize, with a nested folder's
            // children finished before the folder itself, and then the set itself.
            EndSerializeFolder(this);
            EndSerialize();
            return true;
            }

        public bool ReadPrintSetFile (FileSpec psetFspec)
            {
            // Reads without Windows printer configuration handles. Both handles are zero, which
            // also lets a saved system printer name be applied.
            return ReadPrintSetFile (psetFspec, IntPtr.Zero, IntPtr.Zero);
            }

        /*---------------------------------------------------------------------------------**//**
        Read print set hfs into this print set object
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool ReadPrintSetFile (FileSpec psetFspec, IntPtr devmode, IntPtr devnames)
            {
            PrintLogger.PublicAPITrace ("PrintSet.ReadPrintSetFile ({0})", psetFspec.Ufs);
            bool returnValue = false;

            // The worker proxy is created before anything is read, even when the file then turns
            // out to be missing.
            if (m_useWorkerMicroStation)
                CreateWorkerMicroStationProxy();
            
            // A file that cannot be located returns false before deserialization begins.
            if (!m_fileManager.SearchForHfs (psetFspec))
                {
                InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("CantFindFile", new object[]{psetFspec.Ufs}));
                return false;
                }

            // Becomes true only when the printer comes from the OnSelectPltcfgFile callback. It is
            // the value given to IsModified at the end, so a user-chosen printer leaves the set
            // marked modified.
            bool isPrinterChanged = false;

            // initialize deserialization of printSet
            BeginDeserialize ();

            // Deserialize fills the folders and items and, through SetPropertyValue, the
            // m_deserialized fields used below.
            PrintSetOpc printSetOpc = new PrintSetOpc ();

            // de-serialize the print set and its folders
            if (false == printSetOpc.Deserialize (this, psetFspec))
                {
                // A read failure still falls through to the end-deserialize steps below with a
                // false result.
                InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileReadError", new object[]{psetFspec.Hfs}));
                }
            else
                {
                // The name is written to the field directly, bypassing the Name setter and its
                // constant-mode check.
                m_name = Bentley.Print.FUTools.GetUfsName (psetFspec.Ufs);

                // create a default printer for this print set based on the PrinterConfigurationFspec that was de-serialized

                Printer printer = null;

                // The printer is resolved in this order. A saved configuration file with a
                // non-empty path is tried first; when there is none, the saved type is tried if it
                // is not Unspecified. If neither yields a printer, the user can choose one through
                // OnSelectPltcfgFile. Each failed attempt reports a message, releases its Printer
                // and leaves printer null.
                if (null != m_deserializedPrncfgFspec && (string.Empty != m_deserializedPrncfgFspec.Ufs))             // try to find the prncfg
                    {
                    if (Bentley.Print.FUTools.IsDmsDocument(m_deserializedPrncfgFspec.Ufs))
                        {
                        // For DMS documents the access mode is changed before searching; the
                        // search result is not checked here.
                        m_deserializedPrncfgFspec.AccessMode = FileGetMode.DmsVersionlessQueryBranch;         
                        m_fileManager.SearchForHfs(m_deserializedPrncfgFspec);
                        }

                    printer = new Printer ();
                    if (false == printer.InitializeFromPrncfgFile (m_deserializedPrncfgFspec, devmode, devnames))
                        {
                        InvokeUserMessageEvent (PrintFoundation.BuildErrorMessage ("_PrinterInitializeFromFileError", new object[]{m_deserializedPrncfgFspec.Ufs}));
                        printer.Release();
                        printer = null;
                        }
                    }
                else if (m_deserializedPrncfgType != PrinterDriverConfigurationType.Unspecified)    // maybe we found it by type
                    {
                    printer = new Printer ();
                    if (false == printer.InitializeFromPrncfgType (m_deserializedPrncfgType, devmode, devnames))
                        {
                        InvokeUserMessageEvent (PrintFoundation.BuildErrorMessage ("_PrinterInitializeFromTypeError", new object[]{m_deserializedPrncfgType}));
                        printer.Release();
                        printer = null;
                        }
                    }

                // The callback receives the saved file spec, which may be null, and a null return
                // means the user selected nothing.
                if ((null == printer) && (null != OnSelectPltcfgFileEvent))                                // help user find it
                    {
                    FileSpec pltcfgFspec = OnSelectPltcfgFileEvent (m_deserializedPrncfgFspec, null);
                    if (null != pltcfgFspec)                                                            // user selected one
                        {
                        printer = new Printer ();
                        if (printer.InitializeFromPrncfgFile (pltcfgFspec))
                            {
                            isPrinterChanged = true;
                            }
                        else
                            {
                            InvokeUserMessageEvent (PrintFoundation.BuildErrorMessage ("_PrinterInitializeFromFileError", new object[]{pltcfgFspec.Ufs}));
                            printer.Release();
                            printer = null;
                            }
                        }
                    }

                if (null == printer)
                    {
                    // With no printer the set stays uninitialized, and the read is reported and
                    // returned as failed.
                    InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileReadError", new object[]{psetFspec.Hfs}));
                    }
                else
                    {
                    // if system printer name defined and we don't have Windows PrintDialog open, set it
                    // DF #82228: Print dialog don't show info after opened.
                    if (m_deserializedSystemPrinterName != null && IntPtr.Zero == devmode)
                        printer.SystemPrinterName = m_deserializedSystemPrinterName;

                    // The temporary fields are reset only on success; after a failure they keep
                    // the values from this read.
                    m_deserializedPrncfgFspec = null;
                    m_deserializedPrncfgType = PrinterDriverConfigurationType.Unspecified;
                    m_deserializedSystemPrinterName = null;

                    // The set takes over the Printer created here without an extra AddRef and
                    // hooks its property events.
                    m_printer = printer;
                    m_printer.OnPropertyValueChanged += new PropertyValueChangedDelegate(OnPrinterPropertyValueChangedHandler);
                    returnValue = true;
                    }
                }

            // The end-deserialize steps run whatever happened above. A failure makes the result
            // false and reports FileReadError only if this read has not already reported a
            // failure.
            if (false == EndDeserializeFolder (this))
                {
                if (returnValue)
                    InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileReadError", new object[]{psetFspec.Hfs}));
                returnValue = false;
                }
            if (false == EndDeserialize())
                {
                if (returnValue)
                    InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("FileReadError", new object[]{psetFspec.Hfs}));
                returnValue = false;
                }

            // A read leaves the set unmodified unless the user chose the printer; in constant mode
            // the setter ignores this.
            IsModified = isPrinterChanged;
            return returnValue;
            }

        /*---------------------------------------------------------------------------------**//**
        Read the print set job file into this printset object.
        Create print definitions for each design in job.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public bool ReadBatchPrintJobFile (FileSpec jobFspec)
            {
            PrintLogger.PublicAPITrace ("PrintSet.ReadBatchPrintJobFile ({0})", jobFspec.Ufs);
            // A cancel requested before this call is discarded.
            m_isCancelled = false;

            if (!m_fileManager.SearchForHfs (jobFspec))
                {
                InvokeUserMessageEvent (Bentley.Print.PrintTools.BuildErrorMessage ("CantFindFile", new object[]{jobFspec.Ufs}));
                return false;
                }

            // translate the batch print job into a PrintStyle with required sections and settings
            IPrintStyle printStyle = new PrintStyle ();
            string[] miscParams;
            string[] designfiles;
            string[] models;
            string nameTemplate;

            // The job file becomes a print style plus parallel arrays of design files and model
            // names, other parameters and a file name template. Models must have at least as many
            // entries as design files, since both are read with the same index.
            if (false == BPJobSet.TranslateToPrintStyle (jobFspec.Hfs, printStyle, out designfiles, out models, out miscParams, out nameTemplate))
                return false;

            IGlobalPrintStyleSection globalSection;
            globalSection = (IGlobalPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.GlobalPrintStyleSection);
            // The global and CAD sections are both required, and the global section must name a
            // printer configuration file.
            if (globalSection == null)
                return false;

            ICadPrintStyleSection cadSection = (ICadPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.CadPrintStyleSection);
            if (cadSection == null)
                return false;

            // initialize the printset from the printer
            if (! globalSection.IsPrncfgFilePathDefined)
                return false;

            Printer printer = new Printer ();

            // The job's configuration file builds the printer that initializes this set.
            // InitializeFromPrinter takes its own reference, so the local one is released on both
            // paths.
            if (false == printer.InitializeFromPrncfgFile (new FileSpec (globalSection.PrncfgFilePath)))
                return false;

            if (false == InitializeFromPrinter (printer))
                {
                printer.Release();
                return false;
                }

            // we are done with the printer
            printer.Release();

            // assign a name template based on the job's conventions
            m_outputFileNameExpression.Expression = PrintFoundation.ConvertBatchPrintPatternToExpression (nameTemplate);
            // The job's name template, converted to an expression, becomes the custom expression
            // for both output file names and print definition names.
            m_outputFileNameExpression.ExpressionType = ExpressionType.Custom;
            m_printDefNameExpression.Expression = m_outputFileNameExpression.Expression;
            m_printDefNameExpression.ExpressionType = ExpressionType.Custom;

            // roll thru each design and create print definitions
            for (int designfileNdx=0; designfileNdx<designfiles.Length; designfileNdx++)
                {
                // if the user pressed ESC-ESC
                if (m_isCancelled)
                    {
                    // Cancellation clears the flag and returns false; definitions already added
                    // stay in the set.
                    m_isCancelled = false;
                    return false;
                    }

                // initialize printStyle with current designfile and model name
                FileSpec designfileFspec = new FileSpec (designfiles[designfileNdx]);
                // The same CAD section is reused for every design file. Its model list is cleared
                // and filled with this design's model, if it has one, before the style is passed
                // to CreatePrintDefinitions.
                cadSection.ModelNames.Clear ();
                if (false == string.IsNullOrEmpty (models[designfileNdx]))
                    {
                    cadSection.ModelNames.Add (models[designfileNdx]);
                    cadSection.IsModelNamesDefined = true;
                    }

                // create print definitions for this designfile in the job
                IPrintDefinition[] createdPds = CreatePrintDefinitions (designfileFspec, printStyle);
                // A design file that yields null ends the whole job with false; definitions added
                // for earlier design files stay in the set.
                if (null == createdPds)
                    return false;

                // add print definitions to the print set
                for (int createdPdNdx = 0; createdPdNdx < createdPds.Length; createdPdNdx++)
                    {
                    // if the user pressed ESC-ESC
                    if (m_isCancelled)
                        {
                        // Cancellation clears the flag and returns false; definitions already
                        // added stay in the set.
                        m_isCancelled = false;
                        return false;
                        }

                    ICadPrintDefinition pd = (ICadPrintDefinition)createdPds[createdPdNdx];
                    // Each definition is added at the root before UpdateName is called on it.
                    Items.Add (pd);
                    pd.UpdateName ();
                    }
                }

            // set the printSet name (may be different than the VBA printset name)
            m_name = Bentley.Print.FUTools.GetUfsName (jobFspec.Ufs);
            // Returns true only after every design file has been processed without cancellation or
            // failure.
            return true;
            }

        /// <summary>
        /// Works depth-first: a nested folder's children finish before the folder's own
        /// EndSerialize. The root set is handled by its caller.
        /// </summary>
        private static void EndSerializeFolder (Folder folder)
            {
            foreach (PrintSetItem psi in folder.Items)
                {
                if (psi.ItemType == PrintSetItemType.Folder)
                    EndSerializeFolder ((Folder)psi);

                psi.EndSerialize();
                }
            }

        /// <summary>
        /// Uses the same order as EndSerializeFolder but stops at the first item or nested folder
        /// that fails, leaving later items unprocessed.
        /// </summary>
        private static bool EndDeserializeFolder (Folder folder)
            {
            foreach (PrintSetItem psi in folder.Items)
                {
                if (psi.ItemType == PrintSetItemType.Folder)
                    if (false == EndDeserializeFolder (psi as Folder))
                        return false;

                if (false == psi.EndDeserialize())
                    return false;
                }

            return true;
            }

        public bool Publish (PublishingParams publishingParams)
            {
            PrintLogger.PublicAPITrace ("PrintSet.Publish begin");
            if (! IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            // Only one publish or preview may run at a time; a second call while one is active
            // throws ApplicationException.
            if (null != m_printSetPublisher)
                throw ThrowingPolicy.Apply (new ApplicationException());

            m_printSetPublisher = new PrintSetPublisher (this);
            bool ret = m_printSetPublisher.Publish (publishingParams);
            // The publisher is cleared after the run, so Cancel falls back to the batch-read flag.
            m_printSetPublisher = null;

            PrintLogger.PublicAPITrace ("PrintSet.Publish end");
            return ret;
            }

        public bool Preview (PreviewGraphicsDelegate previewGraphicsDelegate, IPrintDefinition printDefinition, DPoint2d scaleRatio, DPoint2d offset, int timeoutSec, FileSpec printSetFspec)
            {
            PrintLogger.PublicAPITrace ("PrintSet.Preview");
            // This overload needs a worker proxy and throws without one. When another run is
            // active, however, it returns false instead of throwing.
            if (null == m_printWorker)
                throw ThrowingPolicy.Apply (new ApplicationException());

            if (null != m_printSetPublisher)
                return false;

            // The graphics handler is attached to the worker only for the duration of this
            // preview.
            m_printWorker.OnPreviewGraphics += previewGraphicsDelegate;

            m_printSetPublisher = new PrintSetPublisher (this);
            bool ret = m_printSetPublisher.Preview (printDefinition, scaleRatio, offset, timeoutSec, printSetFspec);
            m_printWorker.OnPreviewGraphics -= previewGraphicsDelegate;

            m_printSetPublisher = null;

            return ret;
            }

        public bool Preview (IntPtr previewDriver, IPrintDefinition printDefinition, DPoint2d scaleRatio, int timeoutSec, out bool wasGeometryOutput)
            {
            PrintLogger.PublicAPITrace ("PrintSet.Preview");
            // This overload has no worker check and, unlike the other one, throws when a run is
            // already active.
            if (null != m_printSetPublisher)
                throw ThrowingPolicy.Apply (new ApplicationException());

            m_printSetPublisher = new PrintSetPublisher (this);
            bool ret = m_printSetPublisher.Preview (previewDriver, printDefinition, scaleRatio, timeoutSec, out wasGeometryOutput);
            m_printSetPublisher = null;

            return ret;
            }

        public void Cancel ()
            {
            PrintLogger.PublicAPITrace ("PrintSet.Cancel");

            // Routes the request to the running publisher. With none running, the flag is set for
            // ReadBatchPrintJobFile and stays set until a batch read starts or sees it.
            if (null != m_printSetPublisher)
                m_printSetPublisher.Cancel ();
            else
                m_isCancelled = true;   // used if we're in middle of reading a batch print job
            }

        //---------------------------------------------------------------------------------------
        // the private method that receives user messages from MicroStation Print objects and
        // forward them to our event.
        //+---------------+---------------+---------------+---------------+---------------+------
        private void UserMessageHandler (IUserMessage userMessage)
            {
            // Shared by PrintFoundation and worker messages, so all of them obey
            // EnableUserMessageEvent.
            InvokeUserMessageEvent (userMessage);
            }

        //---------------------------------------------------------------------------------------
        // the private method that receives status from MicroStation Print objects and
        // forward them to our event.
        //+---------------+---------------+---------------+---------------+---------------+------
        private void OperationStatusHandler (OperationStatus status)
            {
            InvokeStatusEvent (status);
            }

        //---------------------------------------------------------------------------------------
        //! Get/Set whether to enable the OnUserMessage event.
        //+---------------+---------------+---------------+---------------+---------------+------
        public bool EnableUserMessageEvent {get {return m_enableUserMessageEvent;} set {m_enableUserMessageEvent = value;}}

        //---------------------------------------------------------------------------------------
        //! Invoke the user message event.
        //+---------------+---------------+---------------+---------------+---------------+------
        public override void InvokeUserMessageEvent (IUserMessage userMessage)
            {
            // Messages are dropped when the event is disabled or has no subscribers. Any exception
            // from a subscriber is swallowed, so a failing handler does not abort the operation
            // that reported the message.
            if ((! m_enableUserMessageEvent) || (null == OnUserMessageEvent))
                return;

            try{OnUserMessageEvent (userMessage);}
            catch {}
            }

        //---------------------------------------------------------------------------------------
        //! Invoke the status event.
        //+---------------+---------------+---------------+---------------+---------------+------
        public void InvokeStatusEvent (OperationStatus status)
            {
            if (null == OnStatusEvent)
                return;

            // Without a PublishingStatus the incoming status goes straight to subscribers. With
            // one, the incoming status is passed to PublishingStatus.Copy and subscribers receive
            // the shared PublishingStatus object. Subscriber exceptions are swallowed on both
            // paths.
            if (null == PublishingStatus)
                {
                try{OnStatusEvent (status);}
                catch {}
                return;
                }

            PublishingStatus.Copy (PublishingStatus, status);

            try{OnStatusEvent (PublishingStatus);}
            catch {}
            }

        //---------------------------------------------------------------------------------------
        //! Invoke the PreInitializePrintDefinition event.
        //+---------------+---------------+---------------+---------------+---------------+------
        public bool InvokePreInitializePrintDefinitionEvent (IPrintDefinition printDefinition, FileSpec sourceFspec)
            {
            // With no subscribers, initialization goes ahead. A subscriber exception counts as a
            // veto. With several subscribers, the delegate call returns the last one's result.
            if (null == OnPreInitializePrintDefinitionEvent)
                return true;

            bool ret;
            try{ret = OnPreInitializePrintDefinitionEvent (printDefinition, sourceFspec);}
            catch {ret = false;}
            return ret;
            }

        public byte[] SerializePrintSetItemToByteAray (IPrintSetItem printSetItem, bool isFileSpecHfsSerialized)
            {
            // save the state of isFileSpecHfsSerialized member and set it to true
            bool isFileSpecHfsSerializedSaved = m_isFileSpecHfsSerialized;
            // The Hfs flag is forced on so GetPropertyValue reports the FileSpec Hfs member while
            // the instance is built, and the saved value is restored afterwards.
            m_isFileSpecHfsSerialized = true;

            byte[] buffer;

            // The item is converted to an EC instance by the print set schema and written with
            // ECInstanceBinaryWriter into the returned bytes.
            IECInstance ecInstance = m_printSetSchema.CreateECInstance (printSetItem);
            ECInstanceBinaryWriter ecInstanceBinaryWriter = new ECInstanceBinaryWriter();
            buffer = ecInstanceBinaryWriter.SerializeInstance (ecInstance);
            
            m_isFileSpecHfsSerialized = isFileSpecHfsSerializedSaved;

            return buffer;
            }

        public byte[] SerializePrintSetSchemaToByteAray()
            {
            byte[] buffer;
            // The current schema is written as XML into a memory stream, and ToArray copies the
            // bytes out before the writer is closed.
            MemoryStream stream = new MemoryStream();
            ECSchemaXmlStreamWriter ecSchemaXmlStreamWriter = new ECSchemaXmlStreamWriter (stream);
            ecSchemaXmlStreamWriter.Serialize (m_printSetSchema.CurrentECSchema);
            buffer = stream.ToArray();
            ecSchemaXmlStreamWriter.Close();
            return buffer;
            }

        public void Clear ()
            {
            PrintLogger.PublicAPITrace ("PrintSet.Clear");
            // Removes print definitions at every level and empties nested folders, then clears
            // custom properties and both schemas. The printer, name and expressions are kept.
            CloseFolder (this);

            // clear the identities
            CustomProperties.Clear ();

            m_printSetSchema.DeserializedECSchema = null;
            m_printSetSchema.CurrentECSchema = null;
            }

        private static void CloseFolder (IFolder folder)
            {
            // Walks backwards, so removing an item never shifts the ones still to visit. Print
            // definitions are removed, folders are closed recursively and then emptied but stay in
            // their parent, and other item types are kept. For example, items F, D1, D2 lose D2,
            // then D1, then F is emptied, leaving just F.
            for (int i=folder.Items.Count-1; i>=0; i--)
                {
                IPrintSetItem psi = folder.Items[i];
                switch (psi.ItemType)
                    {
                    case PrintSetItemType.Folder: break;
                    case PrintSetItemType.PrintDefinition: folder.Items.Remove(psi); continue;
                    default: continue;
                    }
                
                IFolder nestedFolder = (IFolder)psi;
                CloseFolder (nestedFolder);
                nestedFolder.Items.Clear();
                }
            }

        //---------------------------------------------------------------------------------------
        //Clean up printer
        //+---------------+---------------+---------------+---------------+---------------+------
        private void ReleasePrinter(Printer printer)
            {
            // Unhooks property events before dropping the reference, so the released printer no
            // longer calls into this set.
            printer.OnPropertyValueChanged -= new PropertyValueChangedDelegate (OnPrinterPropertyValueChangedHandler);
            printer.Release();
            }
        
        //---------------------------------------------------------------------------------------
        //Clean up printer
        //+---------------+---------------+---------------+---------------+---------------+------
        private void ReleasePrinter ()
            {
            // Does nothing when no printer is attached; otherwise the set becomes uninitialized.
            if (! IsInitialized)
                return;

            ReleasePrinter (m_printer);
            m_printer = null;
            }

        public void Close()
            {
            PrintLogger.PublicAPITrace ("PrintSet.Close");
            // Close always passes true, so disposal work always runs.
            Dispose (true);
            }

        private void Dispose(bool disposing)
            {
            if (!disposing)
                return;

            PrintLogger.Trace ("PrintSet.Dispose begin");

            // The worker is terminated and unhooked first. Then PrintFoundation messages are
            // unhooked, items are cleared, and finally the printer is released, which makes the
            // set uninitialized.
            if (null != m_printWorker)
                {
                m_printWorker.TerminateWorkerMicroStation();
                m_printWorker.OnUserMessage -= new UserMessageDelegate(UserMessageHandler);
                m_printWorker.OnStatus -= new OperationStatusDelegate(OperationStatusHandler);
                m_printWorker = null;
                }

            HookPrintFoundationMessages (false);

            // start anew
            Clear();
            ReleasePrinter();

            PrintLogger.Trace ("PrintSet.Dispose end");
            }

        public IPrintStyle DefaultPrintStyle
            {
            get
                {
                // Both accessors require a printer. Setting the style also applies it at once,
                // which may replace the printer.
                if (!IsInitialized)
                    throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));
                return m_defaultPrintStyle;
                }
            set
                {
                if (!IsInitialized)
                    throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));
                m_defaultPrintStyle = value;
                ApplyPrintStyle (m_defaultPrintStyle);
                }
            }

        public void ApplyPrintStyle (IPrintStyle printStyle)
            {
            PrintLogger.PublicAPITrace ("PrintSet.ApplyPrintStyle");
            if (!IsInitialized)
                throw ThrowingPolicy.Apply (new ObjectNotInitializedException (GetType()));

            // A null or empty style, or one without a global section, changes nothing.
            if (printStyle == null || printStyle.IsEmpty)
                return;

            if (!printStyle.SectionExists (PrintStyleSectionType.GlobalPrintStyleSection))
                return;


            IGlobalPrintStyleSection psGlobalPrintStyleSection 
                = (IGlobalPrintStyleSection)printStyle.GetSection (PrintStyleSectionType.GlobalPrintStyleSection);

            // Batch print styles are not serialized with the printer but must maintain the printer they are associated with. So we need to check for types other than batch print style
            if ((printStyle.Type != PrintStyleType.BatchPrintStyle) && (psGlobalPrintStyleSection.IsPrncfgFilePathDefined))
                {
                IPrinter printer;
                // A printer built from the style's configuration file replaces the current one
                // through the Printer setter, which takes its own reference, so the local
                // reference is released. If initialization fails, the current printer stays.
                FileSpec prncfgFspec = new FileSpec (psGlobalPrintStyleSection.PrncfgFilePath);
                
                printer = PrintManager.Singleton.CreatePrinter();
                if (printer.InitializeFromPrncfgFile (prncfgFspec))
                    {
                    Printer = printer;
                    printer.Release();
                    }
                }

            // The style's printer name is applied only when the current printer is a system
            // printer; Printer is read after any replacement above.
            if (psGlobalPrintStyleSection.IsPrinterNameDefined && ((Printer)Printer).IsSystemPrinter)
                {
                ((Printer)Printer).SystemPrinterName = psGlobalPrintStyleSection.PrinterName;
                }
            }

        public FileSpec GetCurrentWorkerDesignFile()
            {
            // Null when no worker proxy was created.
            if (null == m_printWorker) 
                return null;
            return m_printWorker.GetCurrentDesignFile ();
            }

        public void TerminateWorkerMicroStation()
            {
            // Stops the worker but keeps the proxy, so WorkerMicroStationProxy and
            // GetCurrentWorkerDesignFile still reach it; Dispose is what drops it.
            if (null != m_printWorker)
                m_printWorker.TerminateWorkerMicroStation();
            }
        }
}
