/*
 * Static helpers that drive the EC persistence and navigation services against the repository
 * connection held by StartPointUstationHooks.CurrentRepositoryConnection. They query documents,
 * copy or lock files locally, push updates and check-ins, read and write document and title-block
 * properties, and turn local paths into server monikers. The services, the EC session and two
 * result lists are created lazily and cached in static fields that every call shares. Batch
 * operations go through BuildExecutionController, which empties SuccessResults and FailureResults
 * and hooks ExecutionResultAvailable, so callers read SuccessResults[0] after ExecuteOperations or
 * pass FailureResults[0] on to ConflictHandlingForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using System.Resources;
using System.Linq;
using Bentley.Collections;
using Bentley.EC.AbstractUI;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.FileSystemResource;
using Bentley.EC.Persistence.LocalCache;
using Bentley.EC.Persistence.Operations;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Plugin;
using Bentley.EC.Presentation.Navigation;
using Bentley.Exceptions;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using static Bentley.ECObjects.UI.ECPropertyPane;
using Bentley.ECSystem;
using Bentley.ECSystem.Operations;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Extensibility;
using Bentley.UI;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Instances carry no state of their own: methods create one only so its
    /// ExecutionResultAvailable handler can be attached to a batch controller. All fields and all
    /// members except ExecutionResultAvailable and BuildExecutionController are static.
    /// </summary>
    public class ECOMProvider
    {
        #region Static Variables - for constant

        /// <summary>
        /// Plugin key passed to GetECPluginIdentifier by Debug and IsSharePointProviderConfigured.
        /// Like every name in this region it is a public static field that is not readonly, so
        /// assigning it changes every later lookup or query that reads it.
        /// </summary>
        public static string ProviderID = "Bentley.ECOM.SharePointProvider";
        /// <summary>
        /// Most methods here locate this schema at version 1.0 with an exact match; the
        /// CreateDocumentQuery overloads locate it by name alone.
        /// </summary>
        public static string SCHEMA_NAME = "Bentley_SP";
        public static string CLASS_DOCUMENT = "Document";
        public static string REL_CLASS_ITEM_IN_LIST = "ItemInList";
        public static string CLASS_LIST = "List";
        public static string PROP_NAME = "Name";
        public static string CLASS_TITLEBLOCK_FIELD = "TitleBlockField";
        public static string CLASS_TITLEBLOCK_LIST = "TitleBlockList";
        public static string CLASS_FOLDER = "Folder";
        public static string PROP_FILE_REF = "FileRef";
        public static string PROP_LOGIN_NAME = "LoginName";
        /// <summary>
        /// A node of this class makes GetLocalFile take the GetLocalSeedFile path instead of a
        /// document query; it is also the class of the in-memory instance that method builds.
        /// </summary>
        public static string CLASS_DOC_TEMPLATE_FILE = "TemplateFile";
        public static string CLASS_VIEW = "View";
        public static string CLASS_USER = "User";
        /// <summary>
        /// Key into NavNode.ExtendedData that holds the node's server moniker; GetLocalSeedFile and
        /// GetFolderLocation return null when a node lacks it.
        /// </summary>
        public static string MONIKER = "moniker";
        public static string REL_CLASS_DOCUMENT_PARENT = "DocumentParent";
        public static string PROP_TITLE = "Title";
        public static string PROP_FILE_SIZE = "FileSizeDisplay";
        /// <summary>
        /// Display name of the view GetDocumentProperties searches for when retry is false; with
        /// retry true it looks for the list's default view instead.
        /// </summary>
        public static string DOCLIB_TITLEBLOCK_VIEW = "TitleBlock View";
        public static string PROP_DISPLAY_NAME = "DisplayName";

        /// <summary>
        /// Schema whose classes carry per-list custom columns; GetDynamicListItemClass scans it for
        /// the class whose SP_LISTDEF attribute names a given list.
        /// </summary>
        public static string SCHEMA_DYNAMIC_NAME = "Bentley_SP_Dynamic";
        public static string CA_SP_LISTDEF = "SP_LISTDEF";
        public static string REL_CLASS_LIST_VIEW = "ListView";
        public static string PROP_DEFAULT_VIEW = "DefaultView";
        /// <summary>
        /// Relationship from a document to its dynamic-class instance, followed forward both when
        /// selecting custom-column values and when updating them.
        /// </summary>
        public static string REL_CLASS_XPO_LIST_ITEM = "CustomColumnsForListItem";
        public static string REL_CLASS_DOCUMENT_CHECKED_OUT_BY = "DocumentCheckedOutBy";

        /// <summary>
        /// Connection-info field names read by GetCurrentUser to build a domain-qualified login.
        /// </summary>
        public static string CREDENTIALFIELD_USERNAME = "username";
        public static string CREDENTIALFIELD_DOMAIN = "domain";

        #endregion

        #region Static Variables - each time on connection

        /// <summary>
        /// Each is created on first read by the matching property below; the setters accept null,
        /// which makes the next read create a fresh object.
        /// </summary>
        private static NavigationService m_currentNavigationService = null;
        private static PersistenceService m_currentPersistenceService = null;
        private static ECSession m_currentECSession = null;
        /// <summary>
        /// Filled by ExecutionResultAvailable during a batch. BuildExecutionController nulls both
        /// before each batch, so their contents describe only the most recent batch that used a
        /// controller.
        /// </summary>
        private static List<IECInstance> m_successResults = null;
        private static List<IECInstance> m_failureResults = null;

        /// <summary>
        /// Set as a side effect by Debug and IsSharePointProviderConfigured; it is null after the
        /// latter returns false.
        /// </summary>
        public static ECPluginIdentifier ECPluginIdentifier = null;
        
        private static RepositoryConnectionService m_currentRepositoryConnectionService = null;
        
        public static Hashtable CheckedOutDocuments = null;

        #endregion
        
        #region Static Properties

        // The following are cached during each connection - should be cleared on a disconnect

        public static List<IECInstance> SuccessResults
        {
            // Never returns null: a null backing field, including one set through the setter, is
            // replaced by a new empty list when read.
            get
            {
                if (m_successResults == null)
                {
                    List<IECInstance> results = new List<IECInstance>();
                    m_successResults = results;
                }
                return m_successResults;
            }
            set { m_successResults = value; }
        }

        /// <summary>
        /// Same lazy rule as SuccessResults; ConflictHandlingForm reads element 0 of this list.
        /// </summary>
        public static List<IECInstance> FailureResults
        {
            get
            {
                if (m_failureResults == null)
                {
                    List<IECInstance> instances = new List<IECInstance>();
                    m_failureResults = instances;
                }
                return m_failureResults;
            }
            set { m_failureResults = value; }
        }

        public static NavigationService NavigationService
        {
            get
             {
                if (m_currentNavigationService == null)
                {
                    // The service is taken from the factory on first access. The navigation
                    // wrappers below still test the result for null before calling through.
                    NavigationService navigationService = NavigationServiceFactory.GetService();
                    m_currentNavigationService = navigationService;
                }
                return m_currentNavigationService; }
            set { m_currentNavigationService = value; }
        }

        public static PersistenceService PersistenceService
        {
            get
            {
                if (m_currentPersistenceService == null)
                {
                    PersistenceService persistenceService = PersistenceServiceFactory.GetService();
                    m_currentPersistenceService = persistenceService;
                }
                return m_currentPersistenceService;
            }
            set { m_currentPersistenceService = value; }
        }

        public static RepositoryConnectionService RepositoryConnectionService
        {
            get
            {
                if (m_currentRepositoryConnectionService == null)
                {
                    RepositoryConnectionService repositoryConnectionService = RepositoryConnectionServiceFactory.GetService();
                    m_currentRepositoryConnectionService = repositoryConnectionService;
                }
                return m_currentRepositoryConnectionService;
            }
            set { m_currentRepositoryConnectionService = value; }
        }

        public static ECSession CurrentECSession
        {
            get
            {
                if (m_currentECSession == null)
                {
                    // The session is created on first read and reused until the setter replaces
                    // it; Debug and IsSharePointProviderConfigured pass it to
                    // GetECPluginIdentifier.
                    ECSession session = SessionManager.CreateSession();
                    m_currentECSession = session;
                }
                return m_currentECSession; 
            }
            set { m_currentECSession = value; }
        }
        
        #endregion

        #region PUBLIC Static Methods

        /// <summary>
        /// Retrieves an IECInstance based on the server file name.
        /// </summary>
        /// <param name="serverFileName"></param>
        /// <returns></returns>
        public static IECInstance GetInstance(string serverFileName)
        {
            // Document-class query filtered by a moniker expression on the server file name, with
            // all properties selected and local-copy and backing-file data loaded.
            ECQuery query = CreateDocumentQuery(serverFileName);
            QueryResults results = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, query, -1, LoadModifiers.LocalCopies | LoadModifiers.BackingFiles);
            // Only the first match is returned, after the results are disposed; with no match the
            // method returns null.
            if (results.Count > 0)
            {
                IECInstance ecInstance = results[0];
			    results.Dispose();
			    return ecInstance;
            }
            return null;
        }

        public static string GetFileLocation(string serverFileName)
        {
            // Strips the repository location from the moniker and joins the rest to the working
            // directory. Example: with location L and moniker L/Docs/a.dgn, relativePath is
            // Docs/a.dgn, and the result is the working directory followed by Docs\a.dgn once
            // forward slashes become backslashes.
            string relativePath = GetRelativePath(serverFileName);
            string safeFilename = Path.Combine(new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection).WorkingDirectory, relativePath);
            return safeFilename.Replace("/", @"\");
        }

        public static string GetFileLocation(NavNode ecFileNode)
        {
            // Looks the document up by the node's instance id and asks the file manager where its
            // local copy lives. results[0] is read without a count check, so the node must resolve
            // to a document.
            ECQuery query = CreateDocumentQuery(ecFileNode);
            QueryResults results;
            IECInstance document;
            results = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, query, -1, LoadModifiers.LocalCopies);
            document = results[0];
            string localFile =  new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection).GetFileLocation(document);
            results.Dispose();
            return localFile;
        }

        public static bool IsFileOutToMe(NavNode ecFileNode, bool orUnlocked)
        {
            LockDescriptor lockDescriptor = null;
            Log.BeginFunction("ECOMProvider::IsFileOutToMe");

            lockDescriptor = null;

            // IsLocked reports through the out parameter; a descriptor still null afterwards is
            // logged as a warning and counts as not out to this user.
            FileOperationHelper.IsLocked(
                                         StartPointUstationHooks.CurrentRepositoryConnection
                                         , ecFileNode.Key
                                         , out lockDescriptor
                                        );
            if (lockDescriptor == null)
            {
                Log.Warning("Lock descriptor not set after checking IsLocked");
                return false;
            }
            bool activeUserHoldsLock = lockDescriptor.ActiveUserHoldsLock;
            Log.Info("LockDescriptor->ActiveUserHoldsLock: " + activeUserHoldsLock.ToString()); 
            Log.Info("LockDescriptor->CurrentState: " + lockDescriptor.CurrentState.ToString());

            var isFileOutToMe = false;

            // Outcome table: locked and held by the active user gives true; locked by anyone else
            // gives false; not locked gives true only when orUnlocked is set; any other state
            // keeps false.
            if (lockDescriptor.ActiveUserHoldsLock && lockDescriptor.CurrentState == LockState.Locked)
            {
                isFileOutToMe = true;
            }
            else if (lockDescriptor.CurrentState == LockState.Locked)
            {
                isFileOutToMe = false;
            }
            else if (orUnlocked && lockDescriptor.CurrentState == LockState.NotLocked)
            {
                isFileOutToMe = true;
            }

            Log.Info("IsFileOutToMe = " + isFileOutToMe.ToString());
            Log.EndFunction("ECOMProvider::IsFileOutToMe");

            return isFileOutToMe;
        }

        /// <summary>
        ///   Copies a file from the SharePoint repository locally
        /// </summary>
        /// <param name="ecNavNode"></param>
        /// <param name="fileGetMode"></param>
        /// <returns>
        ///  string localFilename
        /// </returns>
        public static string GetLocalFile(NavNode ecNavNode, FileGetMode fileGetMode)
        {
            // A null node yields null. A template-file node is fetched by GetLocalSeedFile because
            // it is not retrieved through a document query.
            if (ecNavNode == null)
            {
                return null;
            }
            if (ecNavNode.Key.ClassName == CLASS_DOC_TEMPLATE_FILE)
            {
                return GetLocalSeedFile(ecNavNode, fileGetMode);  // Special handling for Template Files
            }
            NavNode[] listofNodes = { ecNavNode };
            // GetLocalFiles fills SuccessResults through the controller's handler, and the first
            // success is taken as this node's document. The batch must succeed for the node, or
            // reading SuccessResults[0] from the empty list throws ArgumentOutOfRangeException.
            GetLocalFiles(listofNodes, fileGetMode);
            IECInstance document = SuccessResults[0];
            string localFile = new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection).GetFileLocation(document);
            // Empties the shared list once the path has been read from it.
            SuccessResults.Clear();
            return localFile;
        }

        public static void GetLocalFiles(NavNode[] listOfNodes, FileGetMode fileGetMode)
        {
            if (listOfNodes != null)
            {
                // This instance exists only to own the result handler that
                // BuildExecutionController attaches.
                var ECRepository = new ECOMProvider();

                IList<ECOperation> operationSequence = null;
                // Mode to operations: CopyOut retrieves the backing file; CheckOut obtains the
                // lock and then retrieves the file; MarkCheckOut obtains the lock without copying.
                // Any other mode leaves operationSequence null.
                switch (fileGetMode)
                {
                    case FileGetMode.CopyOut:
                        operationSequence = OperationSequenceHelper.CreateSequence(
                            PersistenceOperation.RetrieveBackingFile
                        );
                        break;
                    case FileGetMode.CheckOut:
                        operationSequence = OperationSequenceHelper.CreateSequence(
                            PersistenceOperation.ObtainLock
                            , PersistenceOperation.RetrieveBackingFile
                        );
                        break;
                    case FileGetMode.MarkCheckOut:
                        operationSequence = OperationSequenceHelper.CreateSequence(
                            PersistenceOperation.ObtainLock
                        );
                        break;
                }

                var nodeQuery = CreateDocumentQuery(listOfNodes);
                // Building the controller resets SuccessResults and FailureResults, so any results
                // of an earlier batch must be read before this point.
                var controller = ECRepository.BuildExecutionController(operationSequence);

                // Runs the sequence over every document matched by the nodes' instance ids.
                // Per-instance outcomes arrive in ExecutionResultAvailable, which adds each one to
                // SuccessResults or FailureResults and throws a failure's inner exception.
                PersistenceService.ExecuteOperations(
                    StartPointUstationHooks.CurrentRepositoryConnection,
                    nodeQuery,
                    null,
                    operationSequence,
                    LoadModifiers.LocalCopies | LoadModifiers.BackingFiles,
                    WriteModifiers.None,
                    controller
                );
            }
        }

        /// <summary>
        ///    Copies a Template Files from the SharePoint repository locally
        /// </summary>
        /// <param name="ecNavNode"></param>
        /// <param name="fileGetMode"></param>
        /// <returns>
        ///  string localFilename
        /// </returns>
        public static string GetLocalSeedFile(NavNode ecNavNode, FileGetMode fileGetMode)
        {
            // Non-Document AUINodes - Template Files are one example

            // Define the LocalFile
            string localFile = null;

            // Template files are not found by query. The method needs the moniker to build a
            // repository-relative path, so a node without one yields null.
            if (!ecNavNode.ExtendedData.ContainsKey(MONIKER))
            {
                return null;
            }

            //   Build the IECInstance for the template file
            ECOMProvider ECRepository = new ECOMProvider();
            // Builds a TemplateFile instance in memory and attaches two descriptors for the
            // retrieve operation: one for where the file lives relative to the repository
            // location, and one for a not-locked lock state.
            object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
            IECSchema schema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, Context);

            IECInstance document;
            document = schema.GetClass(CLASS_DOC_TEMPLATE_FILE).CreateInstance();

            // Example: with location L and moniker L/Templates/seed.dgn, the descriptor gets the
            // relative path Templates/seed.dgn.
            var fileBackedDescriptor = new FileBackedDescriptor(GetRelativePath(Convert.ToString(ecNavNode.ExtendedData[MONIKER])));

            NamedValueAccessor<FileBackedDescriptor, FileBackedDescriptor>.SetIn(document, fileBackedDescriptor);

            var LocalCopyDescriptor = new LockDescriptor(LockState.NotLocked, false, false, null);

            NamedValueAccessor<LockDescriptor, LockDescriptor>.SetIn(document, LocalCopyDescriptor);

            List<IECInstance> docList = new List<IECInstance>();
            docList.Add(document);
            PageableContainer<IECInstance> docContainer;
            // Wraps the single in-memory instance in a pageable container, so ExecuteOperations
            // can process it the same way as query results.
            docContainer = new PageableContainer<IECInstance>(StartPointUstationHooks.CurrentRepositoryConnection, docList.Count, -1, new ForwardCursorDataSupplier<IECInstance>(docList));

            ECOperation[] operationArray = { PersistenceOperation.RetrieveBackingFile };
            IList<ECOperation> operationSequence = OperationSequenceHelper.CreateSequence(operationArray);

            BatchExecutionController<IECInstance> controller = ECRepository.BuildExecutionController(operationSequence);
            // Created before the batch and used after it to map the retrieved instance to its
            // local path.
            FileResourceManager ECFileManager = new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection);
            PersistenceService.ExecuteOperations(
                                                 StartPointUstationHooks.CurrentRepositoryConnection,
                                                 docContainer,
                                                 null,
                                                 operationSequence,
                                                 LoadModifiers.LocalCopies,
                                                 WriteModifiers.BackupCopies,
                                                 controller
                                                );

            //Verify that we got an Instance returned
            IECInstance ecInstance = SuccessResults[0];
            // Reading SuccessResults[0] needs at least one success from the batch; this test only
            // covers a null entry in the list.
            if (ecInstance != null)
            {
                localFile = ECFileManager.GetFileLocation(ecInstance);
            }
            if (docContainer != null)
            {
                docContainer.Dispose();
            }
            return localFile;
        }

        public static void UpdateFile(NavNode ecNode, FilePutMode filePutMode, string comments, ValueType checkInType, bool updateAndCheckIn)
        {
            // Wraps the node in a one-element array and delegates. The shorter overload passes
            // updateAndCheckIn as false, which under FilePutMode.Put keeps the lock.
            NavNode[] listofNodes = { ecNode };
            UpdateFiles(listofNodes, filePutMode, comments, checkInType, updateAndCheckIn);
        }

        public static void UpdateFile(NavNode ecNode, FilePutMode filePutMode, string comments, ValueType checkInType)
        {
            UpdateFile(ecNode, filePutMode, comments, checkInType, false);
        }

        public static void UpdateFiles(NavNode[] ecNodeList, FilePutMode filePutMode, string comments, ValueType checkInType, bool updateAndCheckIn)
        {
            IList<ECOperation> operationSequence = null;
            BatchExecutionController<IECInstance> controller = null;

            var ECRepository = new ECOMProvider();
            var nodeQuery = CreateDocumentQuery(ecNodeList);
            // Mode to operations: Free runs only a lock-management operation and builds no
            // controller, so the result lists are neither reset nor filled. UpdateServerCopy
            // updates and then runs the lock operation whose flags leave check-out state alone.
            // Put updates and then runs a check-in lock operation. Any other mode leaves
            // operationSequence null.
            switch (filePutMode)
            {
                case FilePutMode.Free:
                {
                    ECOperation[] operationArray = { new ManageLockOperation(true, false, true, true) };
                    operationSequence = OperationSequenceHelper.CreateSequence(operationArray);
                }
                break;

                case FilePutMode.UpdateServerCopy:
                {
                    // Don't Checkin, Don't Touch Check out state
                    ECOperation[] operationArray = { PersistenceOperation.Update, new ManageLockOperation(false, false, false, true) };
                    operationSequence = OperationSequenceHelper.CreateSequence(operationArray);
                    controller = ECRepository.BuildExecutionController(operationSequence);
                }
                break;

                case FilePutMode.Put:
                {
                    // With updateAndCheckIn true the lock is released at check-in; with false the
                    // document stays checked out. checkInType reaches the operation as a string in
                    // its extended data under CheckInType.
                    bool keepLock = !updateAndCheckIn;
                    var checkInoperation = new ManageLockOperation(keepLock, true, false, true);
                    checkInoperation.ExtendedDataValueSetter["CheckInType"] = Convert.ToString(checkInType);
                    ECOperation[] operationArray = { PersistenceOperation.Update, checkInoperation };
                    operationSequence = OperationSequenceHelper.CreateSequence(operationArray);

                    controller = ECRepository.BuildExecutionController(operationSequence);
                }
                break;
            }

            // comments is passed to ExecuteOperations as the batch's comment argument. The nodes
            // are resolved to documents through the same instance-id query used by GetLocalFiles.
            PersistenceService.ExecuteOperations(
                StartPointUstationHooks.CurrentRepositoryConnection,
                nodeQuery,
                comments,
                operationSequence,
                LoadModifiers.LocalCopies | LoadModifiers.BackingFiles,
                WriteModifiers.BackupCopies,
                controller
            );
        }


        /// <summary>
        ///   Purges, delete, the local copy of the file
        /// </summary>
        /// <param name="ecNode"></param>
        /// <param name="purgeBackup"></param>
        public static void PurgeLocalCopies(NavNode ecNode, bool purgeBackup)
        {
            // Passes an empty comment and fixed flags; only purgeBackup varies with the caller.
            FileOperationHelper.PurgeLocal(
                                           StartPointUstationHooks.CurrentRepositoryConnection,
                                            ecNode.Key, "", purgeBackup, false, true, true);
        }

        /// <summary>
        ///   Undo the check out, and then purge the local copy
        /// </summary>
        /// <param name="ecNode"></param>
        /// <param name="purgeBackup"></param>
        public static void DiscardCheckOut(NavNode ecNode, bool purgeBackup)
        {
            // Undo the check out, then purge the local copy
            FileOperationHelper.UndoRepositoryChangesAndReleaseLock(
                                                                    StartPointUstationHooks.CurrentRepositoryConnection,
                                                                    ecNode.Key, "", purgeBackup, false, true, true);
        }

        public static NavNode InsertFile(NavNode ecParentNode, string sourceFile, ref string serverFilename)
        {
            IECInstance ecInstance = null;
            Exception Ex = null;
            FileBackedDescriptor fileBackedDescriptor = null;
            MonikerDescriptor monikerDescriptor = null;
            fileBackedDescriptor = null;
            string relativePath = null;
            Ex = null;
			Log.BeginFunction("ECOMProvider::InsertFile");

			try
            {
				// Inserts sourceFile under the parent node. When no instance comes back,
				// serverFilename is left untouched and the method returns null.
				ecInstance = FileOperationHelper.InsertFile(StartPointUstationHooks.CurrentRepositoryConnection, ecParentNode.Key, sourceFile, null, null);

                if (ecInstance != null)
                {
                    // The server name comes from the first source available: a location moniker in
                    // the instance's extended data, then the file-backed descriptor's relative
                    // path joined to the repository location, then a path rebuilt from the local
                    // file name.
                    if (NamedValueAccessor<LocationMonikerDescriptorAccessor, MonikerDescriptor>.IsContainedIn(ecInstance.ExtendedData))
                    {
                        monikerDescriptor = NamedValueAccessor<LocationMonikerDescriptorAccessor, MonikerDescriptor>.GetFrom(ecInstance.ExtendedData);
                        serverFilename = monikerDescriptor.Moniker;

                    }
                    else if (NamedValueAccessor<FileBackedDescriptor, FileBackedDescriptor>.IsContainedIn(ecInstance.ExtendedData))
                    {
                        fileBackedDescriptor = NamedValueAccessor<FileBackedDescriptor, FileBackedDescriptor>.GetFrom(ecInstance.ExtendedData);
                        // Example: relative path Docs\a.dgn becomes /Docs/a.dgn, and with location
                        // L the server name is L/Docs/a.dgn.
                        relativePath = "/" + fileBackedDescriptor.RelativePath;
                        serverFilename = StartPointUstationHooks.CurrentRepositoryConnection.RepositoryIdentifier.Location + relativePath.Replace("\\", "/");
                    }
                    else
                    {
                        serverFilename = BuildServerPathFromLocalPath(sourceFile);
                    }
                    // The returned node is looked up again by moniker, so it is null when
                    // navigation cannot resolve the new server name.
                    return GetNodeByMoniker(serverFilename);
                }
                return null;
            }
            catch (Exception ex)
            {
                // The exception type, message and stack trace are logged, then the original
                // exception is rethrown unchanged; the finally block closes the log scope on every
                // path.
                Ex = ex;
                Log.Error(Ex.GetType().FullName);
                Log.Error(Ex.Message);
                Log.Error(Ex.StackTrace);
                throw;
            }
            finally
            {
				Log.EndFunction("ECOMProvider::InsertFile");
			}
        }

        /// <summary>
        /// This wrapper and the navigation wrappers below return null instead of calling through
        /// when the navigation service is null, and they all use the current repository connection.
        /// </summary>
        public static NavNode GetNodeFromKey(ECTypedKey ecTypedKey)
        {
            var navigationService = NavigationService;
            var connection = StartPointUstationHooks.CurrentRepositoryConnection;
            return (navigationService != null) ? navigationService.GetNodeFromKey(connection, ecTypedKey) : null;
        }

        public static string GetMonikerByNode(NavNode ecNode)
        {
            var navigationService = NavigationService;
            var connection = StartPointUstationHooks.CurrentRepositoryConnection;
            return (navigationService != null) ? navigationService.GetMonikerByNode(connection, ecNode) : null;
        }

        /// <summary>
        /// Both a missing node and any exception during lookup count as not file-backed.
        /// </summary>
        public static bool IsMonikerFileBacked(string moniker)
        {
            bool returnValue = false;
            try
            {
                NavNode fileNode = GetNodeByMoniker(moniker);
                if (null == fileNode)
                {
                    return false;
                }
                returnValue = fileNode.IsFileBacked;

            }
            catch (Exception)
            {
                return false;
            }
            return returnValue;
        }

        /// <summary>
        /// ServerFileDoesNotExist acts as a sticky cache: once it is set, the query is skipped and
        /// the method returns false.
        /// </summary>
        public static bool IsServerFileExist(SPManagedDocument msspDoc)
        {
            QueryResults queryResults = null;
            IECInstance document = null;
            FileResourceManager SPECFileManager = null;
            if (!msspDoc.ServerFileDoesNotExist)
            {
                try
                {
                    queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, CreateDocumentQuery(msspDoc.ECFileNode), -1, LoadModifiers.LocalCopies);
                    // No matching document marks the server file as missing.
                    if (queryResults.Count <= 0)
                    {
                        msspDoc.ServerFileDoesNotExist = true;
                        return false;
                    }
                    document = queryResults[0];
                    SPECFileManager = new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection);

                    // close results
                    using (queryResults)
                    {
                    }

                    // The empty using block above disposes the results before the document is
                    // used. The change check runs only when a local copy is recorded as present.
                    if (!msspDoc.LocalCopyDoesNotExist)
                    {
                        SPECFileManager.HasRepositoryFileChanged(document);
                    }
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A FileNotFoundException marks the server copy gone only when a local copy
                    // exists; otherwise the flag is left as it was and decides the final return.
                    if (!msspDoc.LocalCopyDoesNotExist)
                    {
                        msspDoc.ServerFileDoesNotExist = true;
                    }
                }
                catch (Exception)
                {
                    // not found
                    msspDoc.ServerFileDoesNotExist = true;
                }

            }
            // Reached after a caught exception or when the flag was already set; returns the
            // negated flag.
            return !msspDoc.ServerFileDoesNotExist;
        }

        /// <summary>
        /// True only when the node resolves to a document and the file manager finds the local file
        /// the same as the repository copy; a node that does not resolve gives false.
        /// </summary>
        public static bool IsLocalCopySynchronized(NavNode ecNode)
        {
            QueryResults queryResults;
            ECQuery query = CreateDocumentQuery(ecNode);
            queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, query, -1, LoadModifiers.LocalCopies);
            if (queryResults.Count > 0)
            {
                IECInstance document = queryResults[0];
                FileResourceManager SPECFileManager = new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection);

                // close results
                using (queryResults)
                {
                }
                return SPECFileManager.IsLocalFileSameAsRepository(document);
            }
            return false;
        }

        public static PageableContainer<NavNode> GetChildren(NavNode ecDirectoryNode, int pageSize, IExtendedParameters extendedParameters)
        {
            NavigationService navigationService = NavigationService;
            return navigationService != null ? navigationService.GetChildren(StartPointUstationHooks.CurrentRepositoryConnection, ecDirectoryNode, pageSize, extendedParameters) : null;
        }

        public static NavNode GetParent(NavNode ECFileNode, IExtendedParameters extendedParameters)
        {
            NavigationService navigationService = NavigationService;
            return navigationService != null ? navigationService.GetParent(StartPointUstationHooks.CurrentRepositoryConnection, ECFileNode, extendedParameters) : null;
        }

        /// <summary>
        /// InsertFile, FindFile, FindFolder and IsMonikerFileBacked use this to turn a server name
        /// into a node.
        /// </summary>
        public static NavNode GetNodeByMoniker(string fileName)
        {
            NavigationService navigationService = NavigationService;
            return navigationService != null ? navigationService.GetNodeByMoniker(StartPointUstationHooks.CurrentRepositoryConnection, fileName) : null;
        }

        /// <summary>
        /// True only when both the connection service and the current connection exist and the
        /// service reports the connection Open. If GetState throws, the error is shown to the user,
        /// passed to HandleExceptions, and the connection counts as closed.
        /// </summary>
        public static bool IsConnected()
        {
            Exception Ex = null;
            RepositoryConnectionService persistenceService = RepositoryConnectionService;
            bool connected = false;
            if ((persistenceService != null) && StartPointUstationHooks.CurrentRepositoryConnection != null)
            {
                try
                {
                    if (persistenceService.GetState(StartPointUstationHooks.CurrentRepositoryConnection, null) == RepositoryConnectionState.Open)
                    {
                        connected = true;
                    }
                }
                catch (Exception Ex1)
                {
                    Ex = Ex1;
                    Log.DisplayMessage(Ex.ToString());
                    StartPointUstationHooks.HandleExceptions(null, "IsConnected", Ex);
                }
            }
            return connected;
        }

        /// <summary>
        /// Looks up the plugin, stores its identifier in ECPluginIdentifier and shows its display
        /// name in a message box.
        /// </summary>
        public static void Debug()
        {
            ECPluginIdentifier = RepositoryConnectionService.GetECPluginIdentifier(CurrentECSession, ProviderID);
            MessageBox.Show(ECPluginIdentifier.DisplayName);
        }

        /// <summary>
        /// Delegates to FileResourceManager.IsManagedFile on the local path.
        /// </summary>
        public static bool IsSharePointFile(string localFileName)
        {
            return FileResourceManager.IsManagedFile(localFileName);
        }

        /// <summary>
        /// Returns the path of the registered working directory that holds localFileName, or null
        /// when none does.
        /// </summary>
        public static string GetWorkingDir(string localFileName)
        {
            WorkingDirectoryManager.WorkingDirectoryDescriptor rootDesc;
            if (WorkingDirectoryManager.TryGetDescriptorFromPath(localFileName, out rootDesc))
            {
                return rootDesc.Path;
            }

            return null;
        }

        /// <summary>
        /// Configured means the session can resolve ProviderID to a plugin identifier; the lookup
        /// result is stored in ECPluginIdentifier whether or not it is null.
        /// </summary>
        public static bool IsSharePointProviderConfigured()
        {
            ECPluginIdentifier = RepositoryConnectionService.GetECPluginIdentifier(CurrentECSession, ProviderID);
            if (ECPluginIdentifier != null)
            {
                return true;
            }
            return false;
        }

        #endregion PUBLIC Static Methods

        #region PRIVATE Static Methods

        /// <summary>
        /// Returns a two-level table: each list Title maps to a table of fields keyed by display
        /// order, and each field is a table with FieldID, InstanceID, FieldName, FieldType and
        /// FieldValue. No fields give an empty table; query errors propagate after disposal.
        /// </summary>
        public static Hashtable GetTitleBlockList()
        {
            Hashtable titleBlockField;
            IECInstance entity;
            IEnumerator<IECInstance> entries;
            Hashtable groupList;
            string groupName = null;
            Hashtable groupedTitleBlockFielded;
            Hashtable fieldList = new Hashtable();
            char[] strSplitter = ":".ToCharArray();
            string[] parts;

            QueryResults queryResults = null;
            try
            {
                object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
                IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, Context);

                // First get the TitleBlockFields
                string[] classNames = { CLASS_TITLEBLOCK_FIELD };
                ECQuery tbfQuery = QueryHelper.CreateQuery(ecSchema, Context, classNames); 
                tbfQuery.SelectClause.SelectAllProperties = true;

                // Also select the name of the TitleBlock
                QueryHelper.SelectRelatedProperties(tbfQuery, RelatedClassSpecifier.FormatString(ecSchema.GetClass(REL_CLASS_ITEM_IN_LIST) as IECRelationshipClass, RelatedInstanceDirection.Backward, ecSchema.GetClass(CLASS_TITLEBLOCK_LIST)), true);
                // Each field is queried together with its owning title-block list, reached
                // backward along ItemInList, so the list's Title is available for every field.
                queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, tbfQuery, -1);

                // For each titleblockfield create a hashtable of its components and put it in the list
                Hashtable TBFList = new Hashtable();
                titleBlockField = new Hashtable();

                entries = queryResults.ElementsInAllPages.GetEnumerator();
                using (entries)
                {
                    while (entries.MoveNext())
                    {
                        entity = entries.Current;

                        titleBlockField = new Hashtable();
                        groupList = new Hashtable();
                        // The display order is the second colon-separated segment of the instance
                        // id; for example, an id of the form A:7 yields 7. An id with no colon
                        // throws IndexOutOfRangeException.
                        parts = entity.InstanceId.Split(strSplitter);
                        string displayOrder = parts[1].ToString();
                        titleBlockField.Add("FieldID", displayOrder);   //FieldID
                        titleBlockField.Add("InstanceID", entity.InstanceId);   //Instance ID
                        titleBlockField.Add("FieldName", entity.GetPropertyValue("FieldName").StringValue);
                        titleBlockField.Add("FieldType", entity.GetPropertyValue("FieldType").StringValue);
                        // A null property value is stored as a null entry rather than read through
                        // NativeValue.
                        if (entity.GetPropertyValue("FieldValue").IsNull)
                        {
                            titleBlockField.Add("FieldValue", null);
                        }
                        else
                        {
                            titleBlockField.Add("FieldValue", entity.GetPropertyValue("FieldValue").NativeValue);
                        }

                        IEnumerator<IECInstance> relatedInstances;
                        relatedInstances = entity.GetRelationshipInstances().GetRelatedInstances().GetEnumerator();
                        using (relatedInstances)
                        {
                            // Only the first related instance is read, and its Title becomes the
                            // grouping key.
                            if (relatedInstances.MoveNext())
                            {
                                // Only 1 TitleBlockList should be related back to the TitleBlockField instance
                                groupName = relatedInstances.Current.GetPropertyValue("Title").StringValue;
                            }
                        }

                        // For each TitleBlockField group the TitleBlockFields
                        if (!TBFList.ContainsKey(groupName))
                        {
                            // The first field with a given list title starts that title's inner
                            // table; later fields are added to it. Display orders must be unique
                            // within a title, since Hashtable.Add throws on a duplicate key.
                            groupList.Add(displayOrder, titleBlockField);
                            TBFList.Add(groupName, groupList);
                        }
                        else
                        {
                            groupedTitleBlockFielded = (Hashtable) (TBFList[groupName]);
                            groupedTitleBlockFielded.Add(displayOrder, titleBlockField);
                            TBFList[groupName] = groupedTitleBlockFielded;
                        }
                    }
                }
                fieldList = TBFList;
            }
            finally
            {
                // Results are disposed whether or not the loop throws; an exception still reaches
                // the caller.
                if (queryResults != null)
                {
                    queryResults.Dispose();
                }
            }
                
            return fieldList;

        }

        /// <summary>
        /// Returns a table keyed by property name; each value is a table with FieldName, FieldType,
        /// FieldValue and FieldAccess, plus choice arrays and ExtendedType where they apply.
        /// Returns null when no matching view or no document is found. retry false uses the
        /// TitleBlock View filter, and retry true uses the default-view filter.
        /// </summary>
        public static Hashtable GetDocumentProperties(NavNode ecNavNode, bool retry)
        {
            QueryResults queryResults = null;
            QueryResults docQueryResults = null;

            Hashtable fieldList = new Hashtable();
            Hashtable fieldValueList = new Hashtable();
            IECSchema ecSchema = null;

            try 
            {
                object schemaContext = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
                ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, schemaContext);

                //Retrieve properties from the View table
                string[] classNames = { CLASS_VIEW };
                ECQuery viewQuery;
                viewQuery = QueryHelper.CreateQuery(ecSchema, null, classNames);
                if (retry)
                {
                    QueryHelper.WherePropertyExpressions(viewQuery, new object[] { PROP_DEFAULT_VIEW, RelationalOperator.EQ, true });
                }
                else
                {
                    QueryHelper.WherePropertyExpressions(viewQuery, new object[] { PROP_DISPLAY_NAME, RelationalOperator.EQ, DOCLIB_TITLEBLOCK_VIEW });
                }

                //  Query relationship to the list directly
                string[] keyParts = ecNavNode.Key.InstanceId.Split('|');
                char[] classSplitter = ":".ToCharArray();
                // The list name is the text before the first ':' of the first '|'-separated part
                // of the node's instance id. Example: an id P:Q|R gives keyParts[0] P:Q and list
                // name P.
                string[] className = keyParts[0].Split(classSplitter);
                IECClass dynamicClass = GetDynamicListItemClass(className[0]);

                // With a dynamic class, the views are further limited to those related forward
                // through ListView to the List whose instance id is that list name; without one,
                // the view filter alone decides.
                if (dynamicClass != null)
                {
                    RelatedCriterion relatedCriteria = new RelatedCriterion(
                        new QueryRelatedClassSpecifier(
                                                        ecSchema,
                                                        null,
                                                        REL_CLASS_LIST_VIEW,
                                                        RelatedInstanceDirection.Forward, // ref to list from View in SP 
                                                        CLASS_LIST
                                        ),
                        new WhereCriteria()
                    );

                    string[] keys = { keyParts[0].Split(classSplitter)[0] };
                    relatedCriteria.RelatedWhereCriteria.Add(new ECInstanceIdExpression(keys));

                    viewQuery.WhereClause.Add(relatedCriteria);
                }

                viewQuery.SelectClause.SelectAllProperties = true;
                // queryResults[0] is used as the view, so when several views match, the first one
                // returned wins.
                queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, viewQuery, -1, LoadModifiers.None);
                IECInstance view;

                // With no view there is no column layout, so the method returns null and the
                // caller can try again with the other view filter.
                if (queryResults.Count == 0)
                {
                    //No query results, try again with the default view flag
                    return null;
                }
                else
                {
                    view = queryResults[0];
                }

                ECQuery ecQuery;

                //Retrieve the properties of the document itself
                ecQuery = CreateDocumentQuery(ecNavNode);
                // Only the view's standard columns are selected below, replacing the select-all
                // set by CreateDocumentQuery. That query already filters by the full instance id,
                // and a second id expression with keyParts[0] is added to it.
                ecQuery.SelectClause.SelectAllProperties = false;

                // Add a Where expression using the ECKey
                string[] documentKeys = { keyParts[0] };
                ecQuery.WhereClause.Add(new ECInstanceIdExpression(documentKeys));

                //Initialize our list for holding the standard properties
                List<string> standardProperties = new List<string>();
                //Initialize our list for holding the dynamic properties
                List<string> dynamicProperties = new List<string>();

                IEnumerator<IECInstance> ListItems;
                // The view's related instances are its columns. Each column Name that is a
                // property of the dynamic class goes to the dynamic list, and every other name
                // goes to the standard list.
                ListItems = view.GetRelationshipInstances().GetRelatedInstances().GetEnumerator();
                using (ListItems)
                {
                    while (ListItems.MoveNext())
                    {
                        //Collection of IECInstance for each ListItem

                        IECInstance ListItem = ListItems.Current;

                        //Properties found in the dynamic class of the list are dynamic, all others are standard
                        if (dynamicClass != null && dynamicClass[ListItem[PROP_NAME].StringValue] != null)
                        {
                            dynamicProperties.Add(ListItem[PROP_NAME].StringValue);
                        }
                        else
                        {
                            standardProperties.Add(ListItem[PROP_NAME].StringValue);
                        }
                    }
                }

                //Add all standard properties to our query which should include all standard properties for the given document.
                QueryHelper.SelectProperties(ecQuery, standardProperties.ToArray());

                // Custom columns are read from the related dynamic-class instance, reached forward
                // through CustomColumnsForListItem, so they are selected only when at least one
                // exists.
                if (dynamicProperties.Count > 0)
                {
                    QueryHelper.SelectRelatedProperties(ecQuery, schemaContext, RelatedClassSpecifier.FormatString(SCHEMA_NAME, REL_CLASS_XPO_LIST_ITEM, RelatedInstanceDirection.Forward, SCHEMA_DYNAMIC_NAME, dynamicClass.Name), dynamicProperties.ToArray());
                }


                //Retrieve the query results for the given query
                docQueryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, ecQuery, -1);

                // No document gives null; otherwise only the first returned document is read.
                if (docQueryResults.Count == 0)
                {
                    return null;
                }
                IECInstance document = docQueryResults[0];

                //Loop through our IECProperty collection
                IEnumerator<IECPropertyValue> ECPropertyValues;
                ECPropertyValues = document.GetEnumerator();
                using (ECPropertyValues)
                {
                    while (ECPropertyValues.MoveNext())
                    {
                        // Collection of properties for a given document

                        IECPropertyValue ECPVal = ECPropertyValues.Current;
                        IECProperty property = ECPVal.Property;

                        // A new field table for each property. Any exception while filling it,
                        // including a duplicate name on fieldList.Add, is swallowed, and that
                        // property is left out.
                        fieldValueList = new Hashtable();
                        try
                        {
                            fieldValueList.Add("FieldName", property.DisplayLabel);
                            fieldValueList.Add("FieldType", property.Type.Name);
                            if (ECPVal.IsNull)
                            {
                                fieldValueList.Add("FieldValue", null);  // getting empty string - ugh
                            }
                            else
                            {
                                fieldValueList.Add("FieldValue", ECPVal.NativeValue);
                            }
                            fieldValueList.Add("FieldAccess", property.IsReadOnly);

                            IECInstance ECCustomAtribute;
                            ECCustomAtribute = property.GetCustomAttributes("SP_CHOICE_TYPE");

                            // Choice columns are turned into index form: FieldValue becomes the
                            // position of the matching choice string, and FieldType becomes the
                            // integer type name. Example: choices Draft, Final with value Final
                            // give FieldValue 1 and FieldChoicesInt 0, 1. With no match,
                            // FieldValue keeps the native value, or null.
                            if (ECCustomAtribute!=null)
                            {
                                IECArrayValue sArray = (IECArrayValue)ECCustomAtribute["Choices"];
                                string[] stringArray = new string[sArray.Count];
                                int[] intArray = new int[sArray.Count];

                                for (int i = 0; i < sArray.Count; i++)
                                {
                                    IECPropertyValue arrayVal = sArray[i];

                                    intArray[i] = i;
                                    stringArray[i] = arrayVal.StringValue;

                                    // string.Compare with no options is case-sensitive, so the
                                    // stored text must match a choice exactly, case included.
                                    if (!ECPVal.IsNull && string.Compare(arrayVal.StringValue, ECPVal.StringValue) == 0)
                                    {
                                        fieldValueList["FieldValue"] = i;
                                    }
                                }

                                fieldValueList.Add("FieldChoicesString", stringArray);
                                fieldValueList.Add("FieldChoicesInt", intArray);
                                // make string into an integer
                                fieldValueList["FieldType"] = Bentley.ECObjects.ECObjects.IntegerType.Name;
                            }

                            ECCustomAtribute = property.GetCustomAttributes("ExtendType");

                            // The ExtendType attribute's Name becomes ExtendedType; right after
                            // that, the file-size property is set to the FileSize extended type no
                            // matter what the attribute said.
                            if (ECCustomAtribute != null)
                            {
                                fieldValueList.Add("ExtendedType", ECCustomAtribute["Name"].StringValue);
                            }

                            if (property.Name == PROP_FILE_SIZE)
                            {
                                fieldValueList["ExtendedType"] = PropertyExtendedType.FileSize.ToString();
                            }

                            fieldList.Add(property.Name, fieldValueList);
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }

                //Loop through the instances related to the document and pull the dynamic properties from them.
                IEnumerator<IECInstance> relInstances;
                // Dynamic values come from every related instance of the document, and every
                // dynamic column name is tried against each one. A name the instance's class lacks
                // fails inside the try and is skipped by the empty catch. If two instances supply
                // the same name, the first entry stays because the second Add throws.
                relInstances = document.GetRelationshipInstances().GetRelatedInstances().GetEnumerator();
                using (relInstances)
                {
                    while (relInstances.MoveNext())
                    {
                        foreach(string dynamicProperty in dynamicProperties)
                        {
                            fieldValueList = new Hashtable();
                            try
                            {
                                //Collection of IECInstance for each rel instance of our document
                                IECInstance relInstance = relInstances.Current;

                                IECProperty property = relInstance.ClassDefinition[dynamicProperty];

                                IECPropertyValue ECPVal = relInstance[dynamicProperty];
                                fieldValueList.Add("FieldName", property.DisplayLabel);
                                fieldValueList.Add("FieldType", property.Type.Name);

                                if (relInstance[dynamicProperty].IsNull)
                                {
                                    fieldValueList.Add("FieldValue", null);  // getting empty string - ugh
                                }
                                else
                                {
                                    fieldValueList.Add("FieldValue", relInstance[dynamicProperty].NativeValue);
                                }
                                fieldValueList.Add("FieldAccess", property.IsReadOnly);

                                IECInstance ECCustomAtribute;
                                ECCustomAtribute = property.GetCustomAttributes("SP_CHOICE_TYPE");

                                if (ECCustomAtribute!=null)
                                {
                                    IECArrayValue sArray = (IECArrayValue)ECCustomAtribute["Choices"];
                                    string[] stringArray = new string[sArray.Count];
                                    int[] intArray = new int[sArray.Count];

                                    for (int i = 0; i < sArray.Count; i++)
                                    {
                                        IECPropertyValue arrayVal = sArray[i];

                                        intArray[i] = i;
                                        stringArray[i] = arrayVal.StringValue;

                                        if (!ECPVal.IsNull && string.Compare(arrayVal.StringValue, ECPVal.StringValue) == 0)
                                        {
                                            fieldValueList["FieldValue"] = i;
                                        }
                                    }

                                    fieldValueList.Add("FieldChoicesString", stringArray);
                                    fieldValueList.Add("FieldChoicesInt", intArray);
                                    // make string into an integer
                                    fieldValueList["FieldType"] = Bentley.ECObjects.ECObjects.IntegerType.Name;
                                }

                                // Unlike the standard loop, dynamic entries get no ExtendedType. A
                                // name already added from the standard properties makes Add throw,
                                // so the standard entry stays.
                                fieldList.Add(property.Name, fieldValueList);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

            }
            finally
            {
                // Both result sets are disposed on every exit, including the early null returns.
                if (queryResults != null)
                {
                    queryResults.Dispose();
                }

                if (docQueryResults != null)
                {
                    docQueryResults.Dispose();
                }
            }

            return fieldList;
        }

        public static string GetFolderLocation(NavNode ecNavNode)
        {
            string folderLocation;
            string folderId;
            string localWorkingFolderName;

            // Maps a node to its local folder: the moniker becomes a repository-relative path,
            // Document nodes drop their file name, slashes become backslashes, and the result is
            // joined to the connection's working directory.
            if (!ecNavNode.ExtendedData.ContainsKey(MONIKER))
            {
                return null;
            }
            folderId = GetRelativePath(Convert.ToString(ecNavNode.ExtendedData[MONIKER]));
            // WorkingDirectoryManager.Get supplies the local root for the current connection.
            localWorkingFolderName = WorkingDirectoryManager.Get(StartPointUstationHooks.CurrentRepositoryConnection);

                folderLocation = folderId;

                if (ecNavNode.Key.ClassName == CLASS_DOCUMENT)
                {
                    // Example: Docs/Sub/a.dgn gives Docs/Sub, and then the working directory
                    // followed by Docs\Sub. A document path with no '/' makes LastIndexOf return
                    // -1, and Substring then throws.
                    folderLocation = folderId.Substring(0, folderId.LastIndexOf('/'));
                }

                folderLocation = folderLocation.Replace("/", @"\");

                folderLocation = Path.Combine(localWorkingFolderName, folderLocation);

            return folderLocation;
        }

        /// <summary>
        /// Applies two pending edit sets in a single commit: the document's DocPropertyChangeSet,
        /// and titleblockChangeSet keyed by TitleBlockField instance id. Both are cleared in the
        /// finally block even when the commit throws, so a failed save cannot be retried from them.
        /// </summary>
        public static void UpdateDocumentPropertiesAndTitleBlocks(SPManagedDocument spMgdDoc, Hashtable titleblockChangeSet)
        {


            QueryResults queryResults = null;
            QueryResults titleBlockQueryResults = null;

            IECPropertyValue eCPropertyValue;
            ChangeSet changeSet = null;

            try
            {
                ECQuery docQuery = null;
                changeSet = new ChangeSet();

                // Document edits apply only when a document with pending changes is given;
                // title-block edits are handled independently of it.
                if (spMgdDoc != null && spMgdDoc.DocPropertyChangeSet.Count > 0)
                {
                    // update Document properties
                    char[] strSplitter = ":".ToCharArray();
                    string[] IDs = spMgdDoc.ECFileKey.InstanceId.Split('|');

                    string[] className = IDs[0].Split(strSplitter);
                    object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
                    IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, Context);

                    // The dynamic class is found from the list name, which is the text before the
                    // first ':' of the first '|'-separated part of the document key, as in
                    // GetDocumentProperties.
                    IECClass dynamicClass = GetDynamicListItemClass(className[0]);
                    docQuery = CreateDocumentQuery(spMgdDoc.ECFileNode);

                    // Selecting the related dynamic instances loads the custom-column instance
                    // with the document, so it can be edited in the same change set.
                    if (dynamicClass != null)
                    {
                        // Relate dynamic class to the document
                        QueryHelper.SelectRelatedProperties(docQuery, Context, RelatedClassSpecifier.FormatString(SCHEMA_NAME, REL_CLASS_XPO_LIST_ITEM, RelatedInstanceDirection.Forward, SCHEMA_DYNAMIC_NAME, dynamicClass.Name), true);
                    }

                    IECRelationshipClass relationshipClass = (IECRelationshipClass) ecSchema.GetClass(REL_CLASS_XPO_LIST_ITEM);

                    //Retrieve the query results for the given query
                    queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, docQuery, -1, LoadModifiers.LocalCopies | LoadModifiers.BackingFiles);
                    // All query results enter the change set as modified. queryResults[0] is then
                    // taken as the document, so the query must return it.
                    changeSet.Add(queryResults.ElementsInAllPages, ChangeSetElementState.Modified);

                    IECInstance document = queryResults[0];

                    foreach (string propertyName in spMgdDoc.DocPropertyChangeSet.Keys)
                    {
                        changeSet.MarkModified(document);
                        // Lookup order: the document's own properties first; if the property is
                        // absent and a dynamic class exists, every related dynamic instance that
                        // has the property gets the new value as text.
                        eCPropertyValue = document.FindPropertyValue(propertyName, false, false, false);
                        if (eCPropertyValue != null)
                        {
                            eCPropertyValue.StringValue = spMgdDoc.DocPropertyChangeSet[propertyName].ToString();
                        }
                        else if (dynamicClass != null)
                        {
                            //this is a non SP property so look for it in the dynamic class
                            IEnumerator<IECInstance> relInstances = document.GetRelationshipInstances().GetRelatedInstances(relationshipClass, RelatedInstanceDirection.Forward, dynamicClass).GetEnumerator();
                            using (relInstances)
                            {
                                while (relInstances.MoveNext())
                                {
                                    IECInstance relInstance = relInstances.Current;
                                    changeSet.Add(relInstance);
                                    eCPropertyValue = relInstance.FindPropertyValue(propertyName, false, false, false);
                                    if (eCPropertyValue != null)
                                    {
                                        eCPropertyValue.StringValue = spMgdDoc.DocPropertyChangeSet[propertyName].ToString();
                                    }
                                }
                            }
                        }

                        // SP Choice - Custom Attribute
                        if (eCPropertyValue != null)
                        {
                            // For choice properties the pending value is an index, in the same
                            // form GetDocumentProperties produces, and it is replaced by the
                            // choice text. Example: pending 1 with choices Draft, Final stores
                            // Final. A non-integer makes int.Parse throw FormatException.
                            IECInstance choiceAttribute = eCPropertyValue.Property.GetCustomAttributes("SP_CHOICE_TYPE");
                            if (choiceAttribute != null)
                            {
                                IECArrayValue dArray = (IECArrayValue)choiceAttribute["Choices"];

                                int valueId = int.Parse(spMgdDoc.DocPropertyChangeSet[propertyName].ToString());

                                IECPropertyValue arrayVal = dArray[valueId];
                                eCPropertyValue.StringValue = arrayVal.StringValue;
                            }
                        }


                    }

                }

                // Every TitleBlockField instance is loaded and marked modified, but only those
                // whose instance id is a key in titleblockChangeSet get a new FieldValue.
                if (titleblockChangeSet != null && titleblockChangeSet.Count > 0)
                {
                    // update TitleBlock properties
                    object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
                    IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, Context);
                    string[] classNames = new[] { CLASS_TITLEBLOCK_FIELD };
                    docQuery = QueryHelper.CreateQuery(ecSchema, Context, classNames);
                    docQuery.SelectClause.SelectAllProperties = true;

                    //Retrieve the query results for the given query
                    titleBlockQueryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, docQuery, -1);
                    

                    // Add the tb fields to the update set
                    changeSet.Add(titleBlockQueryResults.ElementsInAllPages, ChangeSetElementState.Modified);

                    foreach (IECInstance fieldInstance in titleBlockQueryResults.ElementsInAllPages)
                    {
                        if (titleblockChangeSet.Contains(fieldInstance.InstanceId))
                        {

                            // Integer fields convert the pending value with Convert.ToInt32; every
                            // other type stores its ToString text. Example: 12 as text in an
                            // Integer field is stored as the number 12.
                            if (fieldInstance["FieldType"].StringValue == "Integer")
                            {
                                fieldInstance["FieldValue"].IntValue = Convert.ToInt32(titleblockChangeSet[fieldInstance.InstanceId]);
                            }
                            else
                            {
                                fieldInstance["FieldValue"].StringValue = titleblockChangeSet[fieldInstance.InstanceId].ToString();
                            }

                        }
                    }
                }

                // Commits the whole change set in one call with an empty comment and the same
                // lock-management flags as FilePutMode.UpdateServerCopy, which that mode's note
                // says leave check-in and check-out state untouched.
                ECOperation[] operationArray = { new ManageLockOperation(false, false, false, true) };
                PersistenceService.CommitChangeSet(StartPointUstationHooks.CurrentRepositoryConnection, changeSet, "", WriteModifiers.BackupCopies, null, OperationSequenceHelper.CreateSequence(operationArray), null);
            }
            finally
            {
                //Dispose of the backing file instances
                if (queryResults != null)
                {
                    queryResults.Dispose();
                }

                if (titleBlockQueryResults != null)
                {
                    titleBlockQueryResults.Dispose();
                }

                //Lastly, we must close the fields in the document prop change set to clear the change set
                if (spMgdDoc != null)
                {
                    // Cleared on every exit, whether the commit succeeded or failed.
                    spMgdDoc.DocPropertyChangeSet.Clear();
                }
                if (titleblockChangeSet != null)
                {
                    titleblockChangeSet.Clear();
                }

                if (changeSet != null)
                {
                    changeSet.Dispose();
                }
            }
        }

        /// <summary>
        /// Retries the first failed instance of the previous batch with the caller's conflict
        /// handling and returns its local path, or null when the success entry is null.
        /// FailureResults must hold at least one instance, or FailureResults[0] throws.
        /// </summary>
        public static string ConflictHandlingForm(NavNode ecNavNode, ResourceConflictHandling resourceConflictHandlingForm, MSDocumentFetchOptions fetchOptions)
        {
            List<ECOperation> operationSequence = null;
            PageableContainer<IECInstance> nodeResults = null;
            try
            {
                ECOMProvider ECRepository = new ECOMProvider();

                string sFilename = null;
                List<IECInstance> ecInstance = new List<IECInstance>();
                ecInstance.Add(FailureResults[0]);

                operationSequence = new List<ECOperation>();
                // For StartCard, ActiveFile and CheckOut, the lock is obtained before the file is
                // retrieved; other fetch options only retrieve the file.
                if (fetchOptions == MSDocumentFetchOptions.StartCard || fetchOptions == MSDocumentFetchOptions.ActiveFile || fetchOptions == MSDocumentFetchOptions.CheckOut)
                {
                    operationSequence.Add(new ObtainLockOperation(false, true));
                }
                
                operationSequence.Add(new RetrieveBackingFileOperation(resourceConflictHandlingForm, true, false));

                // The failed instance has already been copied into ecInstance, so the shared list
                // can be reset here; BuildExecutionController resets it again.
                FailureResults = null;

                BatchExecutionController<IECInstance> controller = ECRepository.BuildExecutionController(operationSequence);
                nodeResults = new PageableContainer<IECInstance>(StartPointUstationHooks.CurrentRepositoryConnection, 1, 1, new ForwardCursorDataSupplier<IECInstance>(ecInstance));

                PersistenceService.ExecuteOperations(
                                                     StartPointUstationHooks.CurrentRepositoryConnection,
                                                     nodeResults,
                                                     null,
                                                     operationSequence,
                                                     LoadModifiers.LocalCopies | LoadModifiers.BackingFiles,
                                                     WriteModifiers.None,
                                                     controller
                                                    );

                // The retried instance is read from SuccessResults, so the retry must succeed for
                // a path to come back.
                IECInstance document = SuccessResults[0];

                FileResourceManager ECFileManager = new FileResourceManager(StartPointUstationHooks.CurrentRepositoryConnection);
                if (document != null)
                {
                    sFilename = ECFileManager.GetFileLocation(document);
                }

                return sFilename;
            }
            finally
            {
                if (nodeResults != null)
                {
                    nodeResults.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a table of the documents checked out to StartPointUstationHooks.CurrentUser,
        /// keyed by lower-cased local file name. Each entry is flagged as in check-out mode and
        /// marked when no local copy exists on disk.
        /// </summary>
        public static Dictionary<string, SPManagedDocument> GetUserCheckedOutDocuments()
        {
            SPManagedDocument msspDocument = null;
            IECInstance newDoc = null;
            string encodedFileUrl;
            Dictionary<string, SPManagedDocument> MSSPDocumentList = new Dictionary<string, SPManagedDocument>();
            QueryResults queryResults = null;

            try
            {
                object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
                IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, 1, 0, SchemaMatchType.Exact, null, Context);

                string[] Classnames = { CLASS_USER };
                ECQuery UserListQuery = QueryHelper.CreateQuery(ecSchema, Context, Classnames);

                //EC Schemas Jobs - return all the properties of the instance
                UserListQuery.SelectClause.SelectAllProperties = true;

                // Selects the User whose LoginName equals the current user and pulls that user's
                // documents forward along DocumentCheckedOutBy.
                QueryHelper.WherePropertyExpressions(UserListQuery, new object[] { PROP_LOGIN_NAME, RelationalOperator.EQ, StartPointUstationHooks.CurrentUser });
                QueryHelper.SelectRelatedProperties(UserListQuery, Context, RelatedClassSpecifier.FormatString(SCHEMA_NAME, REL_CLASS_DOCUMENT_CHECKED_OUT_BY, RelatedInstanceDirection.Forward, SCHEMA_NAME, CLASS_DOCUMENT), true);
                queryResults = PersistenceService.ExecuteQuery(StartPointUstationHooks.CurrentRepositoryConnection, UserListQuery, -1, LoadModifiers.None);
                IECInstance doc;

                try
                {
                    IEnumerator<IECInstance> ecInstances;
                    ecInstances = queryResults.ElementsInAllPages.GetEnumerator();
                    using (ecInstances)
                    {
                        while (ecInstances.MoveNext())

                        {
                            doc = ecInstances.Current;

                            IEnumerator<IECInstance> docObj;
                            docObj = doc.GetRelationshipInstances().GetRelatedInstances().GetEnumerator();
                            using (docObj)
                            {
                                while (docObj.MoveNext())
                                {
                                    newDoc = docObj.Current;
                                    // EncodedAbsUrl is URL-decoded to form the server name; for
                                    // example, %20 becomes a space.
                                    encodedFileUrl = newDoc["EncodedAbsUrl"].StringValue;

                                    encodedFileUrl = HttpUtility.UrlDecode(encodedFileUrl);

                                    msspDocument = new SPManagedDocument();
                                    msspDocument.ServerFilename = encodedFileUrl;
                                    msspDocument.LocalFilename = SPManagedDocument.GetLocalFileNameFromServerFileName(encodedFileUrl);
                                    if (!File.Exists(msspDocument.LocalFilename))
                                    {
                                        msspDocument.LocalCopyDoesNotExist = true;
                                    }

                                    msspDocument.IsCheckOutModeSet = true;
                                    // Lower-casing makes the key case-insensitive; the first
                                    // document for a local name is kept, and later ones are
                                    // dropped.
                                    if (!MSSPDocumentList.ContainsKey(msspDocument.LocalFilename.ToLower()))
                                    {
                                        MSSPDocumentList.Add(msspDocument.LocalFilename.ToLower(), msspDocument);
                                    }
                                }
                            }
                                        
                        }
                    }

                    return MSSPDocumentList;
                }
                catch (Exception Ex)
                {
                    // An error while walking the results is shown in a message box, and the
                    // documents gathered so far are returned. An error from the query itself
                    // propagates after the results are disposed.
                    MessageBox.Show(Ex.Message);
                }
            }
            finally
            {
                if (queryResults != null)
                {
                    queryResults.Dispose();
                }

            }
            return MSSPDocumentList;
        }

        public static string GetCurrentUser()
        {
            // Prefers the user name stored in the connection info; without one, the Windows
            // identity name is used unchanged.
            string Username = StartPointUstationHooks.CurrentRepositoryConnection.ConnectionInfo.GetFieldValue(CREDENTIALFIELD_USERNAME);
            if (null == Username)
            {
                Username = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
            else
            {
                string domain = StartPointUstationHooks.CurrentRepositoryConnection.ConnectionInfo.GetFieldValue(CREDENTIALFIELD_DOMAIN);
                if ((null != domain) && (0 < domain.Length))
                {
                    if (!Username.ToLower().StartsWith(domain.ToLower()))
                    {
                        Username = domain + @"\" + Username;
                    }
                }
            }
            return Username;
        }

        public static string BuildServerPathFromLocalPath(string localFilename)
        {
            // Null means no server path: there is no connection, no working directory holds the
            // file, or the path does not include that directory.
            if (StartPointUstationHooks.CurrentRepositoryConnection == null)
            {
                return null;
            }
            var repositoryUrl = Utilities.GetServerUrl(StartPointUstationHooks.CurrentRepositoryConnection.RepositoryIdentifier.Location);
            // Working Directory cache is required since I can't deduce repository paths by just local filenames.  It's a 1 to many mapping
            // Also, avoid call into Managed Persistence as much as possible to improve performance

            var localWorkingFolderName = GetWorkingDir(localFilename);
            if (null == localWorkingFolderName)
            {
                return null;
            }
            // localFilename does not resolve to a working directory

            if (!localFilename.Contains(localWorkingFolderName))
            {
                return null;
            }

            {
                // Both paths switch to forward slashes, the working-directory prefix is cut off by
                // length, and the rest is appended to the repository location. The cut assumes the
                // directory is the leading part of the path. Example: working directory C:\W and
                // file C:\W\Docs\a.dgn give /Docs/a.dgn, so the result is L/Docs/a.dgn for
                // location L.
                localFilename = localFilename.Replace(@"\", "/");
                localWorkingFolderName = localWorkingFolderName.Replace(@"\", "/");
                string localFilename2 = localFilename.Substring(localWorkingFolderName.Length);
                var serverFilename = StartPointUstationHooks.CurrentRepositoryConnection.RepositoryIdentifier.Location + localFilename2;
                return serverFilename;
            }

        }

        /// <summary>
        /// True only when a server name is found and navigation resolves it to a file-backed node.
        /// serverFilename is assigned before the node lookup, so it can hold a value even when the
        /// method returns false.
        /// </summary>
        public static bool FindFile(string filename, out string serverFilename)
        {
            string tempServerFilename;
            serverFilename = null;

            // Check if the local filename is already known to the session
            // Working Directory cache is required since I can't deduce repository paths by just local filenames.  It's a 1 to many mapping
            // Also, avoid call into Managed Persistence as much as possible to improve performance
            tempServerFilename = filename;
            SPManagedDocument SPDoc = null;
            // Names that Utilities.IsSharePointType accepts are used directly as server names.
            // Other names are looked up first in MSSession.DesignFilesList and then rebuilt from
            // the working directory.
            if (!Utilities.IsSharePointType(filename))
            {
                // A cached session entry counts only when its ServerFilename is set, and it
                // returns true without asking the server.
                if (MSSession.DesignFilesList.TryGetValue(filename, out SPDoc) && SPDoc != null && SPDoc.ServerFilename != null)
                {
                    serverFilename = SPDoc.ServerFilename;
                    return true;
                }
                tempServerFilename = BuildServerPathFromLocalPath(filename);
            }

            if (null == tempServerFilename)
            {
                // could not build a server filename
                return false;
            }

            serverFilename = tempServerFilename;
            // Checks the built name against the server; a null node means navigation cannot find
            // that path.
            NavNode fileNode = ECOMProvider.GetNodeByMoniker(tempServerFilename);
            if (null == fileNode)
            {
                // could not find the node
                return false;
            }
            if (!fileNode.IsFileBacked)
            {
                // found a node but was not a file
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Find a folder on the server based off the local filename
        /// </summary>
        /// <param name="foldername"></param>
        /// <param name="serverFoldername"></param>
        /// <returns></returns>
        /// <remarks>
        ///     Until Provider is fixed to NOT search, return false when local path
        ///     can't be resolved to a server path.
        /// </remarks>
        public static bool FindFolder(string foldername, out string serverFoldername)
        {
            // Works like FindFile but for folders: cached names come from MSSession.FolderList,
            // and the node must not be file-backed. A failed TryGetValue sets tempFoldername to
            // null before it is rebuilt from the working directory.
            string tempFoldername;
            serverFoldername = null;

            // Check if the local folder name is already known to the session
            // Working Directory cache is required since I can't deduce repository paths by just local filenames.  It's a 1 to many mapping
            // Also, avoid call into Managed Persistence as much as possible to improve performance
            tempFoldername = foldername;
            if (!Utilities.IsSharePointType(foldername))
            {
                if (MSSession.FolderList.TryGetValue(foldername, out tempFoldername) && tempFoldername != null)
                {
                    serverFoldername = tempFoldername;
                    return true;
                }
                tempFoldername = BuildServerPathFromLocalPath(foldername);
            }

            if (null == tempFoldername)
            {
                // could not build a server filename
                return false;
            }

            serverFoldername = tempFoldername;
            NavNode folderNode = ECOMProvider.GetNodeByMoniker(tempFoldername);
            if (null == folderNode)
            {
                // could not find the node
                return false;
            }
            // A file-backed node is a file, not a folder, so the method returns false while
            // serverFoldername keeps the built name.
            if (folderNode.IsFileBacked)
            {
                // found a node but was a file
                return false;
            }

            return true;
        }

        /// <summary>
        /// Document-class query matching one moniker with all properties selected; the schema is
        /// located by name only, without the 1.0 version used elsewhere.
        /// </summary>
        private static ECQuery CreateDocumentQuery(string serverFileName)
        {
            ECQuery query;
            string[] className = { CLASS_DOCUMENT };

            object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
            IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, SchemaMatchType.Exact, null, Context);
            query = QueryHelper.CreateQuery(ecSchema, null, className);
            string[] moniker = { serverFileName };
            query.WhereClause.Add(new MonikerExpression(moniker));
            query.SelectClause.SelectAllProperties = true;

            return query;
        }

        private static ECQuery CreateDocumentQuery(NavNode ecNode)
        {
            NavNode[] theNode = { ecNode };
            return CreateDocumentQuery(theNode);
        }

        /// <summary>
        /// Document-class query matching the instance ids of all the given nodes, with all
        /// properties selected. Every node is assumed to be a document instance; a null array
        /// throws on Length, and an empty one gives an id expression with no ids.
        /// </summary>
        private static ECQuery CreateDocumentQuery(NavNode[] ecNodes)
        {
            ECQuery query;
            object Context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
            IECSchema ecSchema = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_NAME, SchemaMatchType.Exact, null, Context);
            string[] className = { CLASS_DOCUMENT };
            query = QueryHelper.CreateQuery(ecSchema, null, className);

            // Assume the nodes are all IECInstances
            int nodeCount = ecNodes.Length;
            string[] idArray = new String[nodeCount];
            int i = 0;
            // The guard keeps the do-while from running on an empty array, so it runs once per
            // node.
            if (nodeCount > 0)
            {
                //Retrieve the ECFile instance ID
                do
                {
                    NavNode node = ecNodes[i];
                    idArray[i] = node.Key.InstanceId;
                    i += 1;
                } while (i < ecNodes.Length);
            }
            query.WhereClause.Add(new ECInstanceIdExpression(idArray));
            //Retrieve all properties of the document
            query.SelectClause.SelectAllProperties = true;

            return query;
        }

        /// <summary>
        /// Returns the first class in the dynamic schema whose SP_LISTDEF attribute Name equals
        /// listName under an ordinal, case-sensitive comparison, or null when none matches; classes
        /// without the attribute are skipped.
        /// </summary>
        private static IECClass GetDynamicListItemClass(string listName)
        {
            object context = PersistenceService.GetSchemaContext(StartPointUstationHooks.CurrentRepositoryConnection);
            IEnumerator<IECClass> dynamicclasses = Bentley.ECObjects.ECObjects.LocateSchema(SCHEMA_DYNAMIC_NAME, 1, 0, SchemaMatchType.Exact, null, context).GetEnumerator();
            using (dynamicclasses)
            {
                while (dynamicclasses.MoveNext())
                {
                    IECClass dynamicClass = dynamicclasses.Current;

                    IECInstance attribute;
                    attribute = dynamicClass.GetCustomAttributes(CA_SP_LISTDEF);
                    if (attribute != null)
                    {
                        if (attribute[PROP_NAME].StringValue == listName)
                        {
                            return dynamicClass;
                        }
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// Removes the repository location by length and then any leading '/'. The moniker must
        /// start with the location and be at least as long, or Substring throws. Example: location
        /// L and moniker L/Docs/a.dgn give Docs/a.dgn.
        /// </summary>
        private static string GetRelativePath(string moniker)
        {
            string connectionUrl = StartPointUstationHooks.CurrentRepositoryConnection.RepositoryIdentifier.Location;
            char[] strSplitter = "/".ToCharArray();
            return moniker.Substring(connectionUrl.Length).TrimStart(strSplitter);
        }

        /// <summary>
        /// Handler attached by BuildExecutionController. Successes are appended to SuccessResults.
        /// A failure is appended to FailureResults before the error's inner exception is thrown
        /// from the handler, so ConflictHandlingForm can still reach the failed instance
        /// afterwards.
        /// </summary>
        private void ExecutionResultAvailable(Object sender, ExecutionResultAvailableEventArgs<IECInstance> results)
        {
            //This method will be called each time the server returns a result
            IECInstance ecInstance = results.Result.Item;
            ExecutionError error = results.Result.Error;
            if (results.Result.IsSuccess)
            {
                SuccessResults.Add(ecInstance);
            }
            else
            {
                FailureResults.Add(ecInstance);
                throw error.InnerException;
            }
        }

        /// <summary>
        /// Creates a batch controller and nulls both result lists, so their getters hand out fresh
        /// empty lists for this batch, then binds this instance's ExecutionResultAvailable. Read
        /// any results of the previous batch before calling it.
        /// </summary>
        private BatchExecutionController<IECInstance> BuildExecutionController(IList<ECOperation> operationSequence)
        {
            BatchExecutionController<IECInstance> controller = new BatchExecutionController<IECInstance>(true);

            SuccessResults = null;
            FailureResults = null;

            //Attach our event handler which the controller will call for each result
            controller.ExecutionResultAvailable += new EventHandler<ExecutionResultAvailableEventArgs<IECInstance>>(ExecutionResultAvailable);

            return controller;
        }

       #endregion PRIVATE Static Methods

    }

}
