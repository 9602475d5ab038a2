/*
 * Keeps process-wide session state for a MicroStation integration with a document library, all in
 * static members. The state covers mode flags, check-in options, the document and folder tables,
 * and a few native and configuration lookups. Documents and folders are stored under lower-cased
 * local paths, so AddSPManagedDocumentToList, GetSPManagedDocumentFromList, AddSPFolderToList and
 * GetSPFolderFromList agree on keys regardless of case. DesignFilesList and FolderList must be
 * assigned before those methods run, because the tables start null. ToggleIntegratedMode switches
 * between eIntegratedMode.SharePoint and LocalFileSystem and registers or unregisters the property
 * handler to match. The first stored document also fixes the local working directory that
 * IsLocalFileInWorkingDirectory tests against.
 */
using System;
using System.Collections;
using System.IO;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation.Interfaces;
using Bentley.Internal.MicroStation.Interop;
using Bentley.MicroStation.StartPoint;
using Collections = System.Collections;
using Generic = System.Collections.Generic;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Preferences;
using BentleyECFields;
using Bentley.EC.AbstractUI;
using Bentley.ElementInfo;
using Bentley.DesignExplorer;
using AUIMessageCenter = Bentley.EC.AbstractUI.Messages.AUIMessageCenter;

namespace Bentley.MicroStation.StartPoint
{
    public class MSSession
    {
        /// <summary>
        /// These shared field and property handlers start null and nothing in this class assigns
        /// them, so any reader needs them set first.
        /// </summary>
        public static BentleyECFields.ECFieldManager fieldMgr = null;
        public static Bentley.Properties.PropertyManager propertyMgr = null;
        public static BentleyECFields.SPDocPropertiesHandler spDocPropHandler = null;
        public static Bentley.Properties.SPDocPropertyEnabler spDocPropEnabler = null;

        /// <summary>
        /// Set on the first IsIntegratedDialog call, so m_integratedDefaultIds is filled only once
        /// per session.
        /// </summary>
        private static bool m_bIntegratedDefaultIdList = false;
        private static IntegratedDefIdCollection m_integratedDefaultIds = new IntegratedDefIdCollection();

        private static bool m_bApplServerSaves = true;
        private static bool m_bUserServerSaves = true;
        private static bool m_bSaveUserPreferences = true;
        /// <summary>
        /// Stays null until AddSPManagedDocumentToList or SetLocalWorkingDirectoryBaseOnFileName
        /// resolves a working directory. While it is null, IsLocalFileInWorkingDirectory always
        /// reports false.
        /// </summary>
        private static string m_localWorkingDirectory = null;
        /// <summary>
        /// Both transfer dialog delays hold -1 until set through TransferDialogOpenDelay and
        /// TransferDialogCloseDelay.
        /// </summary>
        private static int m_transferDialogOpenDelay = -1;
        private static int m_transferDialogCloseDelay = -1;
        /// <summary>
        /// Starts at zero, which the ProductID getter treats as not yet fetched from the native
        /// side.
        /// </summary>
        private static Bentley.Internal.MicroStation.Session.ProductID m_productID = new Bentley.Internal.MicroStation.Session.ProductID();

        private static bool m_bWorkOnOnlyActiveFile = false;

        private static eServerVersionType m_ServerVersion = 0;
        private static bool m_bIsViewMode = false;
        private static bool m_bIsInteractiveRefAttach;
        private static bool m_bIsRasterApiInitialized = false;
        private static bool m_bIsRedlineMode = false;
        private static eRedLineInterfaceInfo m_eRedlineInterfaceInfo = 0;
        private static bool m_bIsNavigatorMode = false;
        private static bool m_bIsBatchConverting = false;
        private static bool m_bIsProcessingBatch = false;
        private static eIntegratedMode m_integratedMode;
        private static bool m_bIsBatchPlotting = false;
        private static bool m_bReattchRefFile = false;
        private static bool m_bIsStartingBatch = false;
        private static bool m_bDelayCheckIn = false;
        private static bool m_bOrganizerDisplayed = false;
        /// <summary>
        /// The two document tables and m_spFolders start null and are keyed by lower-cased local
        /// path. They must be assigned through SelectedFilesList, DesignFilesList and FolderList
        /// before the add and lookup methods run, since those methods use them without a null
        /// check.
        /// </summary>
        private static Generic.Dictionary<string, SPManagedDocument> m_owf_managedDocuments = null;
        private static Generic.Dictionary<string, SPManagedDocument> m_designfile_managedDocuments = null;
        private static Generic.Dictionary<string, string> m_spFolders = null;
        private static bool m_bApplSavesBackToServer;
        private static bool m_bFileTransferCancelTriggered = false;
		private static bool m_bRedLineModeOnStartup = false;
        private static bool m_bRedfileOn = false;
		/// <summary>
		/// Only stored and handed back by DefaultRedlineModelRef; this class never dereferences or
		/// frees the pointer.
		/// </summary>
		private static unsafe DgnModelRef* m_defaultRedlineModelRefP = null;
		private static SPManagedDocument m_lastOpenedSPDocument = null;

        /// <summary>
        /// Drives PutMode_NOSFM and stays UNKNOWN until CheckinOpt is set.
        /// </summary>
        private static eCheckinOpt m_iCheckinOpt = eCheckinOpt.UNKNOWN;
        private static eCheckInType checkinType_NOSFM;
        private static MSDocumentPutMode putMode_NOSFM;

        public static bool InIntegratedMode()
        {
            // Only the SharePoint value counts as integrated; LocalFileSystem and the default
            // value both give false.
            bool bInIntegratedMode = (m_integratedMode == eIntegratedMode.SharePoint);
            return bInIntegratedMode;
        }

        public static bool CheckForActiveReferenceMode(bool bDisplayOperationNotSupportedMessage)
        {
            // A nonzero native result means only the active reference is being worked on. Error
            // 2686 is shown only when the caller asks for it, and true is returned whether or not
            // the message appears.
            if (0 != Module1.mdlSession_isReferenceActiveOnly())
            {
                if (bDisplayOperationNotSupportedMessage)
                    Module1.mdlOutput_errorNum(2686);
                return true;
            }
            else
                return false;
        }

        // Does not toggle when running in a captive environment
        unsafe public static void ToggleIntegratedMode()
        {
            if (!Bentley.DesignIntegration.SPAddinProxy.InCaptiveEnvironment())
            {
                if (m_integratedMode == eIntegratedMode.SharePoint)
                {
                    // Leaving integrated mode unregisters the property handler and closes the
                    // document properties dialog first, so the Element Info reload runs with the
                    // handler already gone.
                    m_integratedMode = eIntegratedMode.LocalFileSystem;
                    StartPointUstationHooks.UnregisterSPPropertyHandler();
                    DocumentPropertiesDialog addInfo = DocumentPropertiesDialog.Get();
                    addInfo.DoCloseIfOpen();
                    if (null != ElementInfo.ElementInfo.Get())
                        ElementInfoDialog.Get().Reload();
                }
                else
                {
                    // Entering integrated mode needs a live connection; without one the call does
                    // nothing and the mode stays as it was.
                    if (StartPointUstationHooks.IsConnected())
                    {
                        m_integratedMode = eIntegratedMode.SharePoint;
                        StartPointUstationHooks.RegisterSPPropertyHandler();
                        if (null != ElementInfo.ElementInfo.Get())
                            ElementInfoDialog.Get().Reload();
                    }
                }
            }
        }

        public static eServerVersionType ServerVersion
        {
            get { return m_ServerVersion; }
            set { m_ServerVersion = value; }
        }
        public static bool isViewMode
        {
            get { return m_bIsViewMode; }
            set { m_bIsViewMode = value; }
        }
        public static eIntegratedMode IntegratedMode
        {
            get { return m_integratedMode; }
            set { m_integratedMode = value; }
        }
        public static eRedLineInterfaceInfo RedLineInterfaceInfo
        {
            get {return m_eRedlineInterfaceInfo; }
            set { m_eRedlineInterfaceInfo = value; }
        }
        public static bool isRasterApiInitialized
        {
            get { return m_bIsRasterApiInitialized; }
            set { m_bIsRasterApiInitialized = value; }
        }
        public static bool isRedlineMode
        {
            get { return m_bIsRedlineMode; }
            set { m_bIsRedlineMode = value; }
        }
        public static bool isNavigatorMode
        {
            get { return m_bIsNavigatorMode; }
            set { m_bIsNavigatorMode = value; }
        }
		unsafe public static byte GetMSReadOnlyMode()
		{
            // Reads the byte at offset 5 of the native mode block, the same byte SetMSReadOnlyMode
            // writes.
            byte* modeP = Module1.mgds_modesP + 5;
            return *modeP;
		}
        unsafe public static void SetMSReadOnlyMode(byte value)
        {
            // Any nonzero input collapses to true, so the stored byte is 1 or 0. For example, 7 is
            // stored as 1, and GetMSReadOnlyMode then returns 1.
            bool isTrue = (value == 0) ? false : true;
            bool* modeP = (bool*)(Module1.mgds_modesP + 5);
            *modeP = isTrue;
        }
        public static bool isBatchConverting
        {
            get { return m_bIsBatchConverting; }
            set { m_bIsBatchConverting = value; }
        }
        public static bool isBatchPlotting
        {
            get { return m_bIsBatchPlotting; }
            set { m_bIsBatchPlotting = value; }
        }
        public static bool isBatchProcessing
        {
            get { return m_bIsProcessingBatch; }
            set { m_bIsProcessingBatch = value; }
        }
        public static bool startingBatchProcessing
        {
            get { return m_bIsStartingBatch; }
            set { m_bIsStartingBatch = value; }
        }
        public static bool ReattachingRefFile
        {
            get { return m_bReattchRefFile; }
            set { m_bReattchRefFile = value; }
        }
        public static bool DelayCheckIn
        {
            get { return m_bDelayCheckIn; }
            set { m_bDelayCheckIn = value; }
        }
        public static bool OrganizerDisplayed
        {
            get { return m_bOrganizerDisplayed; }
            set { m_bOrganizerDisplayed = value; }
        }

        public static bool ApplSavesBackToServer
        {
            get { return m_bApplSavesBackToServer; }
            set { m_bApplSavesBackToServer = value; }
        }

        public static void AddSPManagedDocumentToList(SPManagedDocument spMgdDoc)
        {
            if (spMgdDoc != null)
            {
                // A document whose EC node is missing, or whose extended data lacks a
                // DocumentVersion entry, has its node fetched again by server file name before it
                // is stored.
                if ((spMgdDoc.ECFileNode == null) || (spMgdDoc.ECFileNode.ExtendedData == null) || !spMgdDoc.ECFileNode.ExtendedData.ContainsKey("DocumentVersion"))
                    spMgdDoc.ECFileNode = ECOMProvider.GetNodeByMoniker(spMgdDoc.ServerFilename);
                if (spMgdDoc.LocalFilename != null)
                {
                    // Lower-casing makes the key case-insensitive, so C:\Work\A.dgn and
                    // c:\work\a.dgn share one entry; GetSPManagedDocumentFromList lowers its key
                    // the same way.
                    string key = spMgdDoc.LocalFilename.ToLower();
                    
                    // The first stored document whose working directory resolves fixes
                    // m_localWorkingDirectory; later documents never move it.
                    if (m_localWorkingDirectory == null)
                    {
                        SetLocalWorkingDirectoryBaseOnFileName(key);
                    }
                    
                    if (!m_designfile_managedDocuments.ContainsKey(key))
                    {
                        m_designfile_managedDocuments.Add(key, spMgdDoc);
                    }
                    else
                    {
                        // Also add accessed check out mode as we could initially add one for DocManaged command and then using Documents Settings we can switch it to MSD
                        // In this case we need to overwrite the document as QuickCompare Delta Compare logic uses item handling.
                        // Also SPManagedDocument has logic to keep the more superior document depending on the two copies handling.

                        SPManagedDocument spMgdDocTemp = m_designfile_managedDocuments[key];
                        // The incoming copy replaces the stored one when its check-out mode is
                        // set, or when it is handled by the document manager and the stored copy
                        // is not. In every other case the stored copy stays.
                        if (spMgdDoc.IsCheckOutModeSet || (spMgdDoc.HandledByDocumentManager && !spMgdDocTemp.HandledByDocumentManager))
                        {
                            m_designfile_managedDocuments[key] = spMgdDoc;
                        }
                    }
                }
            }
        }

        public static SPManagedDocument GetSPManagedDocumentFromList(string key)
        {
            SPManagedDocument spMgdDoc = null;
            // The key must be non-null; it is lowered to match the stored keys. The method returns
            // null when no document is stored under that path.
            key = key.ToLower();
            if (m_designfile_managedDocuments.ContainsKey(key))
            {
                m_designfile_managedDocuments.TryGetValue(key, out spMgdDoc);
            }

            return spMgdDoc;
        }

        public static void SetLocalWorkingDirectoryBaseOnFileName(string localFilename)
        {
            if (localFilename != null)
            {
                // A null working directory from ECOMProvider leaves any earlier value in place.
                string workingdir = ECOMProvider.GetWorkingDir(localFilename);
                if (workingdir != null)
                {
                    m_localWorkingDirectory = workingdir;
                }
            }
        }

        public static bool IsLocalFileInWorkingDirectory(string localFilename)
        {
            if (localFilename != null)
                localFilename = localFilename.ToLower();
            // This is a case-insensitive prefix test. With a working directory of C:\Work, the
            // name c:\work\sub\a.dgn gives true. A null name or an unset directory gives false.
            if (m_localWorkingDirectory != null && localFilename != null && localFilename.StartsWith(m_localWorkingDirectory.ToLower()))
                return true;

            return false;
        }

        public static bool IsIntegratedDialog(int defFileId)
        {
            // The id set is built on the first call only; every later call goes straight to the
            // Contains test.
            if (!m_bIntegratedDefaultIdList)
            {
                m_bIntegratedDefaultIdList = true;

                // Always include these within the list
                Array defArray = Enum.GetValues(typeof(eSpecialDefaultIds));

                for (int index = 0; index < defArray.Length; index++)
                {
                    int value = Convert.ToInt32(defArray.GetValue(index));
                    if (value != 0)
                        m_integratedDefaultIds.Add(value);
                }

                // Test if any configuration variables are set
                string integratedDlgs = MdlConfigVar.GetExpandedConfigVar("_SP_INTEGRATED_DLGS");
                // When the variable is undefined, this first call returns false at once. Later
                // calls skip setup and test the set, which then holds only the special ids.
                if (null == integratedDlgs)
                    return false;

                // Entries are separated by semicolons; for example, the value 12;abc;;0;34 adds 12
                // and 34 and skips the rest.
                IEnumerator envVars = integratedDlgs.Split(";".ToCharArray()).GetEnumerator();
                if (envVars.MoveNext())
                {
                    do
                    {
                        // Non-numeric entries, empty entries such as one from a trailing ";",
                        // and zero entries are skipped.
                        int nValue;
                        if (int.TryParse((string)envVars.Current, out nValue) && nValue != 0)
                            m_integratedDefaultIds.Add(nValue);
                    }
                    while (envVars.MoveNext());
                }
            }
            return m_integratedDefaultIds.Contains(defFileId);
        }

        public static void AddSPFolderToList(SPManagedFolder spMgdFolder)
        {
            if (spMgdFolder != null)
            {
                if (spMgdFolder.LocalFoldername != null)
                {
                    string key = spMgdFolder.LocalFoldername.ToLower();

                    // The first server folder recorded for a local folder is kept; later ones
                    // under the same key are ignored.
                    if (!m_spFolders.ContainsKey(key))
                    {
                        m_spFolders.Add(key, spMgdFolder.ServerFoldername);
                    }
                }
            }
        }

        public static void AddSPFolderToList(SPManagedDocument spMgdDoc)
        {
            string key;
            string folder = null;

            if (spMgdDoc != null && spMgdDoc.LocalFilename != null)
            {
                // The key is the lower-cased directory of the local file, so all documents in one
                // local folder share a single entry.
                key = Path.GetDirectoryName(spMgdDoc.LocalFilename).ToLower();
                if (key != null && !m_spFolders.ContainsKey(key) && spMgdDoc.ServerFilename != null)
                {
                    // The server folder is everything up to and including the last '/':
                    // sites/lib/a.dgn gives sites/lib/. A name with no '/', or with its only '/'
                    // at position 0, records nothing.
                    int index = spMgdDoc.ServerFilename.LastIndexOf("/");
                    if (index > 0)
                        folder = spMgdDoc.ServerFilename.Substring(0, index + 1);

                    if (folder != null)
                    {
                        m_spFolders.Add(key, folder);
                    }
                }
            }
        }

        public static string GetSPFolderFromList(string localFolder)
        {
            string ret = null;
            if (localFolder != null)
            {
                localFolder = localFolder.ToLower();
                // The argument's parent directory is the lookup key, so a file path finds the
                // folder that holds it, while a folder path looks up that folder's parent.
                localFolder = Path.GetDirectoryName(localFolder);

                if (m_spFolders.TryGetValue(localFolder, out ret))
                    return ret;
            }
            return null;
        }
        public static Generic.Dictionary<string, SPManagedDocument> SelectedFilesList
        {
            get { return m_owf_managedDocuments; }
            set { m_owf_managedDocuments = value; }
        }

        public static Generic.Dictionary<string, SPManagedDocument> DesignFilesList
        {
            get { return m_designfile_managedDocuments; }
            set { m_designfile_managedDocuments = value; }
        }

        public static Generic.Dictionary<string, string> FolderList
        {
            get { return m_spFolders; }
            set { m_spFolders = value; }
        }
        public static bool isFileTransferCancelTriggered
        {
            get
            {
                return m_bFileTransferCancelTriggered;
            }
            set
            {
                m_bFileTransferCancelTriggered = value;
            }
        }
        public static bool InteractiveRefAttach
        {
            get
            {
                return m_bIsInteractiveRefAttach;
            }
            set
            {
                m_bIsInteractiveRefAttach = value;
            }
        }
        /// <summary>
        /// </summary>
        public static eCheckinOpt CheckinOpt
        {
            get
            {
                return m_iCheckinOpt;
            }
            set
            {
                m_iCheckinOpt = value;
            }
        }
        public static MSDocumentPutMode PutMode_NOSFM
        {
            get
            {
                // Maps the three NOSFM check-in options to put modes. For any other option, the
                // last mapped value is returned unchanged, or the enum default if nothing has been
                // mapped yet.
                if (eCheckinOpt.NOSFM_CHECKIN == m_iCheckinOpt)
                {
                    putMode_NOSFM = MSDocumentPutMode.CHECKIN;
                }
                else if (eCheckinOpt.NOSFM_DONTCHECKIN == m_iCheckinOpt)
                {
                    putMode_NOSFM = MSDocumentPutMode.DONTCHECKIN_CHECKEDINORFROZEN;
                }
                else if (eCheckinOpt.NOSFM_DONTCHECKIN_FREE == m_iCheckinOpt)
                {
                    putMode_NOSFM = MSDocumentPutMode.DONTCHECKIN_CHECKEDIN;
                }
                return putMode_NOSFM;
            }
        }
		/// <summary>
		/// Sets/Returns a boolean value to indicate is Red Line Mode was started from the new
		/// red line start point interface. Will be true if yes. False otherwise.
		/// </summary>
		public static bool RedLineModeOnStartup
		{
			get
			{
				return m_bRedLineModeOnStartup;
			}
			set
			{
				m_bRedLineModeOnStartup = value;
			}
		}
        /// <summary>
        /// Sets/Returns a boolean value to indicate is Red Line Modeson startup for processing Red file. Will be true if yes. False otherwise.
        /// </summary>
        public static bool RedfileOn
        {
            get
            {
                return m_bRedfileOn;
            }
            set
            {
                m_bRedfileOn = value;
            }
        }
		/// <summary>
		/// Sets/Returns a pointer to default Red Line model ref at start up of session.
		/// </summary>
		unsafe public static DgnModelRef* DefaultRedlineModelRef
		{
			get
			{
				return m_defaultRedlineModelRefP;
			}
			set
			{
				m_defaultRedlineModelRefP = value;
			}
		}
		public static SPManagedDocument LastOpenedSPDocument
		{
			get
			{
				return m_lastOpenedSPDocument;
			}
			set
			{
				m_lastOpenedSPDocument = value;
			}
		}

        public static string LocalWorkingDirectory
        {
            get
            {
                return m_localWorkingDirectory;
            }
        }

        public static int TransferDialogOpenDelay
        {
            get { return m_transferDialogOpenDelay; }
            set { m_transferDialogOpenDelay = value; }
        }

        public static int TransferDialogCloseDelay
        {
            get { return m_transferDialogCloseDelay; }
            set { m_transferDialogCloseDelay = value; }
        }

        public static Bentley.Internal.MicroStation.Session.ProductID ProductID
        {
            get
            {
                // Zero means not yet fetched, so the native product id is queried and cached. If
                // the native side itself returns zero, the query repeats on the next read.
                if (0 == Convert.ToUInt32(m_productID))
                    m_productID = (Bentley.Internal.MicroStation.Session.ProductID)Module1.mdlVersion_getProductID();
                return m_productID;
            }
        }

        public static IntegratedDefIdCollection IntegratedDefIds
        {
            get
            {
                return m_integratedDefaultIds;
            }
        }

        /// <summary>
        /// The managed document of the active design file; null when it is not a library document.
        /// </summary>
        public SPManagedDocument ActiveSPManagedDocument
        {
            get
            {
                string activeFile = Bentley.Internal.MicroStation.Session.Instance.GetActiveFileName();
                // Although this is an instance property, it reads only static session state. It
                // returns null when there is no active file or DesignFilesList is unassigned, so
                // the lookup never touches a null table.
                if (string.IsNullOrEmpty(activeFile) || null == m_designfile_managedDocuments)
                    return null;
                return GetSPManagedDocumentFromList(activeFile);
            }
        }

        public static bool InCaptiveEnvironment()
        {
            return Bentley.DesignIntegration.SPAddinProxy.InCaptiveEnvironment();
        }

        public static bool RunningInNonGraphicsMode()
        {
            return !Bentley.Internal.MicroStation.Session.Instance.IsGraphicsInitialized;
        }

        /// <summary>
        /// m_bSaveUserPreferences, m_bUserServerSaves, m_bApplServerSaves and
        /// m_bWorkOnOnlyActiveFile have no setters in this class, so these four methods return the
        /// initial values: false, false, true and false.
        /// </summary>
        public static bool DisableUserPreferences()
        {
            return !m_bSaveUserPreferences;
        }

        public static bool DisableUserServerSaves()
        {
            return !m_bUserServerSaves;
        }

        public static bool EnableApplServerSaves()
        {
            return m_bApplServerSaves;
        }

        public static bool WorkOnOnlyActiveFile()
        {
            return m_bWorkOnOnlyActiveFile;
        }

        public static eCheckInType CheckinType_NOSFM
        {
            get { return checkinType_NOSFM; }
            set { checkinType_NOSFM = value; }
        }

        /// <summary>
        /// The transfer performance tests run while their configuration variable is defined.
        /// </summary>
        public static bool RunningDownloadPerformanceTest()
        {
            return null != MdlConfigVar.GetExpandedConfigVar("_SP_DOWNLOAD_PERFTEST");
        }

        public static bool RunningUploadPerformanceTest()
        {
            return null != MdlConfigVar.GetExpandedConfigVar("_SP_UPLOAD_PERFTEST");
        }

        private static Hashtable m_TitleBlockChangeSet;
        public static Hashtable TitleBlockChangeSet
        {
            get
            {
                // Created on first read, so the getter never returns null; the same table is
                // shared for the whole session and never cleared here.
                if (null == m_TitleBlockChangeSet)
                    m_TitleBlockChangeSet = new Hashtable();
                return m_TitleBlockChangeSet;
            }
        }
    }
}
