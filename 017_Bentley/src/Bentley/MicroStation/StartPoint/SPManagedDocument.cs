using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Bentley.Collections;
using Bentley.EC.AbstractUI;
using Bentley.EC.Controls;
using Bentley.EC.FieldAspects;
using Bentley.EC.Presentation.Navigation;
using Bentley.EC.Persistence.ECOM;
using Bentley.EC.Persistence.Operations;
using Bentley.EC.Persistence.Design;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Persistence;
using Bentley.ECSchemaNameSpace;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Operations;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.ECFields;
using Bentley.MicroStation.EC;
using Bentley.MicroStation.Canto;
using Bentley.MicroStation.Windowing;
using Bentley.Ustn;
using Bentley.Ustn.UstnInteropServices;
using Bentley.Ustn.Canto.ElementInfos;
using Bentley.Ustn.EC;
using Bentley.Ustn.Exceptions;
using Bentley.Ustn.SPProvider;
using Bentley.MicroStation.WinForms.Controls;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Bentley.Internal.MicroStation;


namespace Bentley.MicroStation.StartPoint
{
	public partial class SPManagedDocument : SPBaseDocument, IDisposable
	{
		/// <summary>
		/// Callers such as the property getters compare results with a literal 0, so SUCCESS must
		/// stay 0.
		/// </summary>
		private const int SUCCESS = 0;
		private const int READONLY = 2;
		private const int E_OP_FAIL = 32768;

		private string m_localFilename;
		private string m_serverFilename;
		private IECInstance m_ecInstance;
		private ValueType m_timeInstanceLoaded;
		private ECTypedKey m_ecFileKey;
		private NavNode m_ecFileNode;
		private string m_ecBaseFileName;
		private ECTypedKey m_ecDirKey;
		private NavNode m_ecDirNode;
		private string m_ecMoniker;
		private MSDocumentState m_documentCreateState;
		private MSDocumentPermissions m_documentPermissions;
		private bool m_isNew;
		private bool m_isExported;
		private bool m_isSavedAs;
		private bool m_isClosing;

		private bool m_isPostChangePublicSet;
		private bool m_isCheckOutModeSet;

		private Dictionary<string, SPManagedDocument> m_ChildDocs;

		private Dictionary<string, SPManagedDocument> m_RasterRefs;

		private bool m_bFetchExceptionThrown;
		private Exception m_lastFetchExceptionThrown;
		private bool m_bPutExceptionThrown;
		private Exception m_lastPutExceptionThrown;

		private bool m_HandledByDocumentManager;
		private bool m_isReadOnly;

		private bool m_localCopyDoesNotExist;
		private bool m_serverFileDoesNotExist;
		private eDocStatus m_docStatus;
		private bool m_hasRefWriteLock;

		/// <summary>
		/// Cached doc lib properties from SPylx
		/// </summary>
		private Hashtable m_FileDocLibProperties;

		/// <summary>
		/// Cached doc lib properties from SPylx
		/// </summary>
		private Hashtable m_DocLibProperties;

		/// <summary>
		/// Cached properties from sharepoint file blob and SPylx
		/// </summary>
		private Hashtable m_GeneralProperties;

		/// <summary>
		/// Cached version history from Sharepoint
		/// </summary> 
		private ArrayList m_VersionHistory;

		private eCheckInType m_CheckInType;

		private string m_CheckInComment;

		private eCheckInOption m_checkInWhenClosed;

		private Hashtable m_DocPropertyChangeSet;

		private bool m_needsUpdateFileDocLibProperties;

		private bool m_delayCommitCheckInAction;

		private bool m_TitleBlockNeedsUpdate;

	    public bool IsPostChangePublicSet
	    {
		    get { return m_isPostChangePublicSet; }
		    set { m_isPostChangePublicSet = value; }
	    }

	    public void DebugDump ()
		{
			if ( null != m_localFilename )
			{ 
			    Log.Trace("m_localFilename:  " + m_localFilename);
			}
			else
			{
				Log.Trace("m_localFilename:  null");
			}

			if ( null != m_serverFilename )
			{ 
			    Log.Trace("m_serverFilename:  " + m_serverFilename);
			}
			else
			{
				Log.Trace("m_serverFilename:  null");
			}

			if ( null != m_ecFileKey )
			{ 
			    Log.Trace("m_ecFileKey:  " + m_ecFileKey.ToString());
			}
			else
			{
				Log.Trace("m_ecFileKey:  null");
			}

			if ( null != m_ecDirKey )
			{ 
			    Log.Trace("m_ecDirKey:  " + m_ecDirKey.ToString());
			}
			else
			{
				Log.Trace("m_ecDirKey:  null");
			}
		}

		///
		/// presentation services related methods start here
		///
		public bool IsCheckedOutToCurrentUser ()
		{
			Log.BeginFunction("IsCheckedOutToCurrentUser");

			if ( null == ECFileKey )
			{
				Log.Warning ("ECFileKey not found.  Returning false");

				Log.EndFunction("IsCheckedOutToCurrentUser");

				return false;
			}

			bool bRet = false;

			try
			{
				bRet = ECOMProvider.IsFileOutToMe ( ECFileNode, false );
			}
			catch ( Exception ex )
			{
				Log.Error(ex.Message);
			}

            bool ret = bRet;
            Log.Info("IsCheckedOutToCurrentUser = " + ret.ToString());

			return bRet;
		}

		/// <summary>
		/// Retrieves the backing document instance.  Once this call is made once successfully, IsCheckedOutToCurrentUser() can be
		/// used to determine whether the document is checked out.  Not sure when or if the instance becomes stale, so the instance is updated
		/// every time this call is made.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetBackingInstance ()
		{
			int      errno = E_OP_FAIL;

			if ( null == m_serverFilename )
			{
				return E_OP_FAIL;
			}

			try
			{
				m_ecInstance = ECOMProvider.GetInstance ( this.ServerFilename );

				// m_ecInstance is replaced on every call. A null result leaves it null and returns
				// E_OP_FAIL, and the load time is stamped only on success.
				if ( null != m_ecInstance )
				{
					errno = SUCCESS;

					this.m_timeInstanceLoaded = DateTime.Now;
				}
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecInstance = null;

				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the ECFileKey from the server URI, setting it on the object.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetECFileKeyFromServerFilename ()
		{
			int errno = E_OP_FAIL;

			if ( null == m_serverFilename )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				NavNode ecNode = ECOMProvider.GetNodeByMoniker ( this.ServerFilename );
				
				if ( null != ecNode )
				{
					// Only the key is set here. The file node is resolved later and separately
					// through ECFileNode.
					m_ecFileKey = ecNode.Key;
					errno = SUCCESS;
				}
				else
				{
					this.ECFileKey = null;
				}
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecFileKey = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the local file path from the ECFileKey, retrieving the ECFileKey first if we don't have it.
		/// Sets it on the object.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetLocalFileNameFromECFileKey ()
		{
			int errno = E_OP_FAIL;

			if ( null == m_ecFileKey )
			{
				errno = GetECFileKeyFromServerFilename();

				if ( E_OP_FAIL == errno )
				{
					return E_OP_FAIL;
				}
			}

			try
			{ 
				m_localFilename = ECOMProvider.GetFileLocation ( ECFileNode );
				errno = SUCCESS;
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_localFilename = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the server URI, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetServerFileNameFromECFileNode ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == ECFileNode )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				m_serverFilename = ECOMProvider.GetMonikerByNode ( ECFileNode );

				if ( null != m_serverFilename )
				{
					errno = SUCCESS;
				}
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_serverFilename = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the ECTypedKey for the parent dir, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetECDirKeyFromECFileNode ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == ECFileNode )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				m_ecDirKey = ECOMProvider.GetParent(ECFileNode, null).Key;

				if ( null != m_ecDirKey )
				{
					errno = SUCCESS;
				}
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecDirKey = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the ECTypedKey for the dir, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetECDirKeyFromECDirNode ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == m_ecDirNode )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				m_ecDirKey = m_ecDirNode.Key;
				
				errno = SUCCESS;
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecDirKey = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the NavNode for the dir, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>

		public int GetECDirNodeFromECDirKey ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == m_ecDirKey )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				NavNode ecNode = ECOMProvider.GetNodeFromKey ( m_ecDirKey );
				
				m_ecDirNode = ecNode;

				if ( null != ecNode )
				{
					errno = SUCCESS;
				}
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecDirNode = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the ECTypedKey for the file, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetECFileKeyFromECFileNode ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == ECFileNode )
			{
				return E_OP_FAIL;
			}

			try
			{ 
				m_ecFileKey = ECFileNode.Key;

				errno = SUCCESS;
			}
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecFileKey = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		/// <summary>
		/// Retrieves the NavNode of the file, setting it on the specified object instance.
		/// </summary>
		/// <returns>errno = non-zero value for error: E_OP_FAIL</returns>
		public int GetECFileNodeFromECFileKey ()
		{
			int errno = E_OP_FAIL;
			
			if ( null == m_ecFileKey )
			{
				return E_OP_FAIL;
			}

			try
			{ 
                NavNode ecNode = ECOMProvider.GetNodeFromKey(m_ecFileKey);
				// A null node is stored and still reported as SUCCESS, so callers must check
				// ECFileNode for null themselves.
				m_ecFileNode = ecNode;
				errno = SUCCESS;

			}
            catch (FileNotFoundException exc)
            {
                Log.Error(exc.Message);

                throw exc;
            }
			catch ( Exception exc )
			{
				Log.Error(exc.Message);

				m_ecFileNode = null;
				errno = E_OP_FAIL;
			}

			return errno;
		}

		public Hashtable GetECFileNodeDocumentProperties (NavNode ecFileNode)
		{
			Hashtable docproperties = null;
			Exception ex = null;

			if (null == ecFileNode)
			{
				return null;
			}

			try
			{
				// The pending title-block refresh is passed to the repository connection as
				// extended data before properties are read, and the local flag is cleared so it is
				// sent only once.
				if (this.TitleBlockNeedsUpdate)
				{
                    StartPointUstationHooks.CurrentRepositoryConnection.ExtendedDataValueSetter["TITLEBLOCKNEEDSUPDATE"] = true;
					this.TitleBlockNeedsUpdate = false;
				}

				docproperties = ECOMProvider.GetDocumentProperties(ecFileNode, false);

				// When the first call yields null, it is retried with the second argument true.
				if (null == docproperties)
				{
					docproperties = ECOMProvider.GetDocumentProperties(ecFileNode, true);
				}

				return docproperties;
			}
			catch (Exception exc)
			{
				ex = exc;
				Log.Error(ex.Message);
			}
			return null;
		}

		public MSDocumentAccess GetAvailableAccess ()
		{
			DebugDump();

			Log.BeginFunction("SPManagedDocument::GetAvailableAccess");

			// A document that has no file key is denied changes outright. Otherwise the result is
			// CheckIn when the file is out to this user and ReadOnly when it is not.
			if ( null == ECFileKey )
			{
				Log.Info ( "ECFileKey not found" );

				return MSDocumentAccess.DenyChanges;
			}

			bool bRet = ECOMProvider.IsFileOutToMe ( ECFileNode, true );

			Log.Info("IsFileOutToMe = " + bRet.ToString());

			int errno;

			if (false == bRet)
			{
			    errno = (int)MSDocumentAccess.ReadOnly;
			}
			else
			{
				errno = (int)MSDocumentAccess.CheckIn;
			}

			Log.EndFunction("SPManagedDocument::GetAvailableAccess");

			return (MSDocumentAccess) errno;
		}

		public MSDocumentPermissions GetPermissions ()
		{
			// assume file is readwrite by default
			return MSDocumentPermissions.DocumentPermissionReadWrite; 
		}

		public bool NeedsRefresh ()
		{
			try
			{
				if ( true == ECOMProvider.IsLocalCopySynchronized ( ECFileNode ) )
				{
					return false;
				}
			}
			catch ( ResourceNotExistException )
			{
				return false;
			}

			return true;
		}

		public Bentley.Internal.MicroStation.MSDocumentState DocumentCreateState
		{
			get { return m_documentCreateState; }
			set { m_documentCreateState = value; }
		}

		public MSDocumentPermissions DocumentPermissions
		{
			get { return m_documentPermissions; }
			set { m_documentPermissions = value; }
		}

		public bool IsNew
		{
			get { return m_isNew; }
			set { m_isNew = value; }
		}

		public bool IsExported
		{
			get { return m_isExported; }
			set { m_isExported = value; }
		}

		public bool IsSavedAs
		{
			get { return m_isSavedAs; }
			set { m_isSavedAs = value; }
		}

		public bool IsCheckOutModeSet
		{
			get { return m_isCheckOutModeSet; }
			set { m_isCheckOutModeSet = value; }
		}

		public bool IsClosing
		{
			get { return m_isClosing; }
			set { m_isClosing = value; }
		}

		public string CheckInComment
		{
			get { return m_CheckInComment; }
			set { m_CheckInComment = value; }
		}

		public eCheckInOption CheckInWhenClosed
		{
			get { return m_checkInWhenClosed; }
			set { m_checkInWhenClosed = value; }
		}

		public Dictionary<string, SPManagedDocument> ChildDocs
		{
			get { return m_ChildDocs; }
			set { m_ChildDocs = value; }
		}

		public bool FetchExceptionThrown
		{
			get { return m_bFetchExceptionThrown; }
			set { m_bFetchExceptionThrown = value; }
		}

		public Exception LastFetchExceptionThrown
		{
			get { return m_lastFetchExceptionThrown; }
			set { m_lastFetchExceptionThrown = value; }
		}

		public bool PutExceptionThrown
		{
			get { return m_bPutExceptionThrown; }
			set { m_bPutExceptionThrown = value; }
		}

		public Exception LastPutExceptionThrown
		{
			get { return m_lastPutExceptionThrown; }
			set { m_lastPutExceptionThrown = value; }
		}

		public Dictionary<string, SPManagedDocument> RasterRefs
		{
			get { return m_RasterRefs; }
			set { m_RasterRefs = value; }
		}

		public bool HandledByDocumentManager
		{
			get { return m_HandledByDocumentManager; }
			set { m_HandledByDocumentManager = value; }
		}

		public bool LocalCopyDoesNotExist
		{
			get { return m_localCopyDoesNotExist; }
			set { m_localCopyDoesNotExist = value; }
		}

		public bool ServerFileDoesNotExist
		{
			get { return m_serverFileDoesNotExist; }
			set { m_serverFileDoesNotExist = value; }
		}

		public eDocStatus DocStatus
		{
			get { return m_docStatus; }
			set { m_docStatus = value; }
		}

		public bool HasRefWriteLock
		{
			get { return m_hasRefWriteLock; }
			set { m_hasRefWriteLock = value; }
		}

		public bool IsReadOnly
		{
			get { return m_isReadOnly; }
			set { m_isReadOnly = value; }
		}

		public override string LocalFilename
		{
			get 
			{ 
				if ( null != m_localFilename ) 
				{
					return m_localFilename; 
				}
				else
				{
					// A local path is resolved only from a file key. A document with only a server
					// filename returns null here until its key is set.
					if ( null != m_ecFileKey )
					{
						if ( 0 == GetLocalFileNameFromECFileKey() ) 
						{
							return m_localFilename;
						}
					}
				}
					
				return null;
			}
			set { m_localFilename = value; }
		}

		public override string ServerFilename
		{
			get 
			{ 
				if ( null != m_serverFilename ) 
				{
					return m_serverFilename; 
				}
			
				if ( null != m_ecFileKey )
				{
					if ( 0 == GetServerFileNameFromECFileNode() ) 
					{
						return m_serverFilename;
					}
				}

				return m_serverFilename; 
			}
			set { m_serverFilename = value; }
		}

		public ECTypedKey ECFileKey
		{
			get 
			{ 
				// Each read with a null key and a known server filename retries the lookup, so a
				// failed lookup is not cached.
				if ( null != m_ecFileKey )
				{
					return m_ecFileKey; 
				}

				if ( null != m_serverFilename )
				{
					this.GetECFileKeyFromServerFilename();

					return m_ecFileKey;
				}

				return null;
			}
			set { m_ecFileKey = value; }
		}

		public NavNode ECFileNode
		{
			get 
			{ 
				if ( null != m_ecFileNode )
				{
					return m_ecFileNode; 
				}
			
				// This goes through the ECFileKey property, so a document known only by server
				// filename gets its key and then its node.
				if ( null != ECFileKey ) 
				{ 
					if ( 0 == GetECFileNodeFromECFileKey() ) 
					{
						return m_ecFileNode;
					}
				}

				return null; 
			}
			set { m_ecFileNode = value; }
		}

		public string ECBaseFileName
		{
			get { return m_ecBaseFileName; }
			set { m_ecBaseFileName = value; }
		}

		public ECTypedKey ECDirKey
		{
			get 
			{ 
				// The directory key is tried from the cached dir node first, then from the cached
				// file node's parent, then by resolving the file node from its key. The first
				// source that succeeds wins.
				if ( null != m_ecDirKey )
				{
					return m_ecDirKey; // we've already got it
				}

				if ( null != m_ecDirNode )
				{
					if ( 0 == GetECDirKeyFromECDirNode() )
					{
						return m_ecDirKey;
					}
				}

				if ( null != m_ecFileNode )
				{
					if ( 0 == GetECDirKeyFromECFileNode() )
					{
						return m_ecDirKey;
					}
				}

				if ( null != m_ecFileKey )
				{
					if ( 0 == GetECFileNodeFromECFileKey() )
					{
						if ( 0 == GetECDirKeyFromECFileNode() )
						{
							return m_ecDirKey;
						}
					}
				}

				return null;
			}
			set { m_ecDirKey = value; }
		}

		public NavNode ECDirNode
		{
			get 
			{ 
				if ( null != m_ecDirNode )
				{
					return m_ecDirNode; 
				}

				if ( null != ECDirKey )
				{
					if ( 0 == GetECDirNodeFromECDirKey() )
					{
						return m_ecDirNode;
					}
				} 

				return null;
			}
			set { m_ecDirNode = value; }
		}

		/// <summary>
		/// Fetches the latest version minor of the file from the server, creating a local working copy
		/// and checking it out to the current user when instructed to do so.  The operation is performed
		/// with the specified fetch options; use fetch options to control what to do when the file or its
		/// local working copy are already checked out to another user.
		/// </summary>
		/// <param name="fetchMode">A combination of MSDocumentFetchMode flags specifying fetch
		/// options.</param>
		/// <param name="defFileId">Required for referenced files.  Definition id passed down by
		/// document management.  If fCopyToFetch has _FETCH_VIA_REF_MANAGER bit set this parameter
		/// is ignored.  If _FETCH_VIA_REF_MANAGER bit is cleared, this parameter indicates the file
		/// definition id and must be non zero for a referenced file.</param>
		/// <returns>errno = non-zero value for error: FAILED, CONFLICT, UNDEFINED, FILE_NOT_FOUND,
		/// PASSWORD_NEEDED, PASSWORD_INVALID, READONLY_PASSWORD, USER_CANCEL, NO_VERSION_MATCH,
		/// READ_ONLY</returns>
		public int Fetch ( MSDocumentFetchMode fetchMode, 
						           int          defFileId )
		{
			m_bFetchExceptionThrown = false;
			m_lastFetchExceptionThrown = null;

			MSDocumentFetchOptions  fetchOptions = 0;

			// A null ServerFilename, or any mode not listed, leaves fetchOptions at 0, which
			// FetchByOptions answers with E_OP_FAIL.
			if ( null != ServerFilename )
			{
				switch ( fetchMode )
				{
					case MSDocumentFetchMode.ReferenceFile:
					{
						fetchOptions = MSDocumentFetchOptions.ReferenceFile;
						break;
					}
					case MSDocumentFetchMode.Open:
					case MSDocumentFetchMode.OpenEx:
					{
						fetchOptions = (MSDocumentFetchOptions.CopyFetchEvenIfIUse | MSDocumentFetchOptions.CopyFetchEvenIfOthersUse | MSDocumentFetchOptions.CheckOut | MSDocumentFetchOptions.IgnoreFileTransferCancel);
						break;
					}
					case MSDocumentFetchMode.CopyOnly:
					{
						// CopyOnly does not touch the server and always reports READONLY.
						return READONLY;
					}
					default:
						break;
				}
			}
			return FetchByOptions(fetchOptions);
		}

		/// <summary>
		/// Fetches the latest version minor of the file from the server, creating a local working copy
		/// and checking it out to the current user when instructed to do so.  The operation is performed
		/// with the specified fetch options; use fetch options to control what to do when the file or its
		/// local working copy are already checked out to another user.
		/// This is the extended version of Fetch
		/// </summary>
		/// <param name="fetchMode">A combination of MSDocumentFetchMode flags specifying fetch
		/// options.</param>
		/// <param name="defFileId">Required for referenced files.  Definition id passed down by
		/// document management.  If fCopyToFetch has _FETCH_VIA_REF_MANAGER bit set this parameter
		/// is ignored.  If _FETCH_VIA_REF_MANAGER bit is cleared, this parameter indicates the file
		/// definition id and must be non zero for a referenced file.</param>
		/// <returns>errno = non-zero value for error: FAILED, CONFLICT, UNDEFINED, FILE_NOT_FOUND,
		/// PASSWORD_NEEDED, PASSWORD_INVALID, READONLY_PASSWORD, USER_CANCEL, NO_VERSION_MATCH,
		/// READ_ONLY</returns>
		public int FetchEx ( MSDocumentFetchMode fetchMode, 
						     int          defFileId )
		{
			int errno = Fetch( fetchMode, defFileId );

			// The flag is set by FetchByOptions. Only FetchEx turns a stored fetch failure into a
			// thrown exception, while Fetch alone just returns the code.
			if ( true == m_bFetchExceptionThrown )
			{
				// now reset the value to false in case we get called again;
				// this way we won't catch exceptions from a prior failure
				m_bFetchExceptionThrown = false;

				if ( null != m_lastFetchExceptionThrown )
				{
					throw m_lastFetchExceptionThrown;
				}
			}

			return errno;
		}

	    public int FetchByOptions ( MSDocumentFetchOptions fetchOptions )
		{
			int errno = SUCCESS;

			bool bLoopAgain = false;

			// The loop ends once bLoopAgain is true, and every branch and catch sets it, so the
			// body runs once per call. Only the null-LocalFilename check leaves early through
			// break.
			while ( false == bLoopAgain )
			{
				try
				{
					// Any option set that includes the ReferenceFile bit collapses to
					// ReferenceFile alone, so the equality tests below see a plain copy-out
					// request.
					if ( 0 != ( (int)fetchOptions & (int)MSDocumentFetchOptions.ReferenceFile ) )
					{
						fetchOptions = MSDocumentFetchOptions.ReferenceFile;
					}

					if ( MSDocumentFetchOptions.ReferenceFile == fetchOptions )
					{
						this.LocalFilename = ECOMProvider.GetLocalFile ( ECFileNode, FileGetMode.CopyOut );

						errno = SUCCESS;
						bLoopAgain = true;
					}
					else if (MSDocumentFetchOptions.CopyFetchOnlyIfDocIsNotModified == fetchOptions)
					{
						// get the copy down from server

						this.LocalFilename = ECOMProvider.GetLocalFile ( ECFileNode, FileGetMode.CopyOut );

						bLoopAgain = true;
						errno = SUCCESS;
					}
					else if ( MSDocumentFetchOptions.NoTransitionForDependentFiles == fetchOptions
					       || (MSDocumentFetchOptions.CopyFetchEvenIfIUse | MSDocumentFetchOptions.CopyFetchEvenIfOthersUse | MSDocumentFetchOptions.CheckOut | MSDocumentFetchOptions.IgnoreFileTransferCancel) == fetchOptions
					       || (MSDocumentFetchOptions.CopyFetchEvenIfIUse | MSDocumentFetchOptions.CopyFetchEvenIfOthersUse | MSDocumentFetchOptions.CheckOut | MSDocumentFetchOptions.IgnoreFileTransferCancel | MSDocumentFetchOptions.NoTransitionForDependentFiles) == fetchOptions )
					{
						PerfTestLogFile.AddDownloadTimeStamp(ServerFilename, "beginCheckout");

						this.LocalFilename = ECOMProvider.GetLocalFile ( ECFileNode, FileGetMode.CheckOut );

						m_isCheckOutModeSet = true;

						if ( null != LocalFilename )
						{
						    GetECFileKeyFromServerFilename();
						}

						PerfTestLogFile.AddDownloadTimeStamp(ServerFilename, "endCheckout");

						errno = SUCCESS;
						bLoopAgain = true;
					}
					else
					{
						errno = E_OP_FAIL;
						bLoopAgain = true;
					}

					// This runs after every branch, including the CheckOut one. It reads the
					// LocalFilename property, which can resolve a path from ECFileKey, and a null
					// result turns any earlier SUCCESS into E_OP_FAIL.
					if ( null == LocalFilename )
					{
						errno = E_OP_FAIL;
						bLoopAgain = true;
						break;
					}

				}
				catch ( BatchExecutionTerminatedException exc )
				{
					if ( typeof(FileRetrievalConflictException) == (exc.InnerException.GetType()) )
					{
						ConflictHandlingForm fm = new ConflictHandlingForm( ((FileRetrievalConflictException)exc.InnerException) );
						if ( DialogResult.OK == fm.ShowDialog() )
						{
							this.LocalFilename = ECOMProvider.ConflictHandlingForm ( ECFileNode, fm.Selected, fetchOptions );

							m_isCheckOutModeSet = true;

							if ( null != LocalFilename )
							{
							    GetECFileKeyFromServerFilename();
							}

							errno = SUCCESS;
						}
						else
						{
							errno = READONLY;
						}
					}
					else if (typeof(InstanceAlreadyLockedException) == exc.InnerException.GetType()
							|| typeof(InsufficientPrivilegesException) == exc.InnerException.GetType())
					{
						DialogResult dr = MessageBox.Show(exc.InnerException.Message + "\n" + Utilities.GetLocalizedString("Prompt_Open_As_Read_Only"),
														  Utilities.GetLocalizedString("Title_File_Checked_Out"),
														  MessageBoxButtons.OKCancel,
														  MessageBoxIcon.Asterisk,
														  MessageBoxDefaultButton.Button1);

						if (DialogResult.OK == dr)
						{
							// When the user accepts read-only, the file is fetched again through
							// the ReferenceFile branch, which copies it out without checking it
							// out.
							errno = FetchByOptions(MSDocumentFetchOptions.ReferenceFile);
						}
						else
						{
							errno = READONLY;
						}
					}
					else if (typeof(FileTransferCancelException) == exc.InnerException.GetType())
					{
						// Setting the flag and storing the inner exception lets FetchEx rethrow
						// this cancel to its caller.
						m_bFetchExceptionThrown = true;

						Exception inner = exc.InnerException;

						m_lastFetchExceptionThrown = inner;

						// The session is told a transfer was cancelled, and the checkout is then
						// discarded so no half-fetched checkout stays on the server. PutEx can
						// itself throw a stored put exception from here.
						MSSession.isFileTransferCancelTriggered = true;

						errno = READONLY;

						PutEx(MSDocumentPutMode.Discard);
					}
					else
					{
						m_bFetchExceptionThrown = true;

						Exception inner = exc.InnerException;

						m_lastFetchExceptionThrown = inner;

						errno = E_OP_FAIL;
					}

					bLoopAgain = true;
				}
				catch ( Exception ex )
				{
					m_bFetchExceptionThrown = true;

					m_lastFetchExceptionThrown = ex;

					errno = E_OP_FAIL;

					bLoopAgain = true;
				}
			}

			return errno;
		}

		public int PutSingleFile( MSDocumentPutMode putMode )
		{
			int errno = E_OP_FAIL;

			if ( null == ECFileKey )
			{
				return E_OP_FAIL;
			}

			bool bLoopAgain = false;
			// CheckInType's integer value minus one is what UpdateFile receives as the check-in
			// type, so an enum value of 2 is sent as 1.
			ValueType types = Convert.ToInt32 (CheckInType) - 1;
			
			// The loop repeats only when an OperationFailedException gets a Yes from the user,
			// because that path leaves bLoopAgain false and retries the same put. No ends it with
			// E_OP_FAIL.
			while ( false == bLoopAgain )
			{

				try
				{
					switch ( putMode )
					{
						case MSDocumentPutMode.Discard:
						{
							ECOMProvider.DiscardCheckOut ( ECFileNode, false /*delete local*/ );
							errno = SUCCESS;
							// After a discard, Closed and CheckInSingleFile no longer treat this
							// document as checked out.
							m_isCheckOutModeSet = false;
							break;
						}
						case MSDocumentPutMode.UpdateTemp:
						{
							// Pending document-property and title-block edits are written before
							// the file is uploaded, so the server copy carries them.
							if (0 < this.DocPropertyChangeSet.Count || 0 < MSSession.TitleBlockChangeSet.Count)
							{
								UpdateDocumentPropertiesAndTitleBlocks();
							}


							String strComment = this.m_CheckInComment;

							ECOMProvider.UpdateFile( ECFileNode, FilePutMode.UpdateServerCopy, strComment, types );

							errno = SUCCESS;

							break;
						}
						case MSDocumentPutMode.Commit:
						{
							bool bIsPostChanges_Public = m_isPostChangePublicSet;
							string strComment = this.m_CheckInComment;

							ECOMProvider.UpdateFile ( ECFileNode, FilePutMode.Put, strComment, types, !bIsPostChanges_Public );
							errno = SUCCESS;

							// Checkout mode stays set only when the commit posts changes as
							// public. Otherwise the file counts as checked in from here on.
							if ( false == bIsPostChanges_Public)
							{
							   m_isCheckOutModeSet = false;
							}

							break;
						}
						default:
							errno = E_OP_FAIL;
							break;
					}


					bLoopAgain = true;
				}
				catch ( BatchExecutionTerminatedException exc )
				{
					// This branch does not set m_bPutExceptionThrown, so PutEx never rethrows an
					// OperationFailedException. The user has already been shown it here.
					if (typeof(OperationFailedException) == exc.InnerException.GetType())
					{
						Log.Error((exc.InnerException).Message);

						if (DialogResult.No == StartPointMessageBox.Show (string.Format(Utilities.GetLocalizedString("Error_SharePointCheckin"), System.IO.Path.GetFileName(LocalFilename)),
																		  Utilities.GetLocalizedString("Caption_Error"),
																		  MessageBoxButtons.YesNo,
																		  MessageBoxIcon.Stop))
						{
							errno = E_OP_FAIL;
							bLoopAgain = true;
						}
					}
					else
					{
						Log.Error((exc.InnerException).Message);
						
						m_bPutExceptionThrown = true;

						Exception inner = exc.InnerException;

						m_lastPutExceptionThrown = inner;

						errno = E_OP_FAIL;

						bLoopAgain = true;
					}
				}
				catch ( Exception ex )
				{
					Log.Error(ex.Message);

					m_bPutExceptionThrown = true;

					m_lastPutExceptionThrown = ex;

					errno = E_OP_FAIL;

					bLoopAgain = true;
				}
			}

			return errno;
		}

		/// <summary>
		/// This function is called after user actually saveAs sharepoint document to a regular file.
		/// </summary>
		/// <param name="requiredCheckOut"></param>
		/// <returns></returns>
		public int UploadSingleFile(bool askForPermition, bool requiredCheckOut)
		{
			int errno = E_OP_FAIL;

			// Without a prompt, SUCCESS is always returned after the upload hook. A declined
			// prompt returns E_OP_FAIL without uploading.
			if (!askForPermition)
			{
				StartPointUstationHooks.MSFileUpload(this, requiredCheckOut);
				return SUCCESS;
			}

			if (DialogResult.Yes == MessageBox.Show(string.Format(Utilities.GetLocalizedString("Error_SharePointUploadPrompt"), Environment.NewLine, Environment.NewLine),
													 Utilities.GetLocalizedString("Caption_Alert"),
													 MessageBoxButtons.YesNo, 
													 MessageBoxIcon.Question,
													 MessageBoxDefaultButton.Button1))
			{
				StartPointUstationHooks.MSFileUpload(this, requiredCheckOut);

				errno = SUCCESS;
			}

			return errno;
		}

		/// <summary>
		/// Commits or discards the locally modifications to the server copy of the file, and checks-in the file when
		/// instructed to do so.  The operation is performed with the specified put mode flags, which specify what to do
		/// about keeping the file in an off-line checked-out state or completely checking-in the file; restoration of the 
		/// previous online/offline working mode of the file (as indicated by part's MSNEWCONFIG_FILE bit) must be considered
		/// for the put mode flags specifying check-out option.
		/// </summary>
		/// <param name="putMode">A combination of the MSDocumentPutMode bit flags, specifying how to commit
		/// modifications and handle a check-in and whether to force a commit.</param>
		/// <returns>errno = SUCCESS or FAILED</returns>
		/// <summary>
		/// Stores the document on the server in the put mode (see PutSingleFile).
		/// </summary>
		public int Put(MSDocumentPutMode putMode)
		{
			return PutSingleFile(putMode);
		}

		/// <summary>
		/// In the library while it has a key there; else it does not exist yet.
		/// </summary>
		public MSDocumentState GetDocState()
		{
			return null != ECFileKey ? MSDocumentState.InDMS : MSDocumentState.DoesNotExist;
		}

		public int PutEx(MSDocumentPutMode putMode)
		{

			int errno = Put( putMode );

			if ( true == m_bPutExceptionThrown )
			{
				// now reset the value to false in case we get called again;
				// this way we won't catch exceptions from a prior failure
				m_bPutExceptionThrown = false;

				if ( null != m_lastPutExceptionThrown )
				{
					throw m_lastPutExceptionThrown;
				}
			}

			return errno;
		}

		///
		/// ModelChecker proto commands start here
		///
		public int PutByOptions(MSDocumentPutOptions putOptions)
		{	
			int errno;
			switch ( putOptions )
			{
				// CheckOut maps to UpdateTemp, which uploads changes while keeping the file
				// checked out.
				case MSDocumentPutOptions.CheckOut:
					errno = Put(MSDocumentPutMode.UpdateTemp);
					break;
				case MSDocumentPutOptions.Commit:
					errno = Put(MSDocumentPutMode.Commit);
					break;
				case MSDocumentPutOptions.CheckIn:
					errno = CheckInSingleFile();
					break;
				default:
					errno = E_OP_FAIL;
					break;
			}

			return errno;
		}

		/// <summary>
		/// Notifies the managed application regarding to the discard of the local copy
		/// </summary>
		public int OnWriteLockReleased ()
		{
			return SUCCESS;
		}

		/// <summary>
		/// Gets the access to the file by the current user
		/// </summary>
		/// <returns></returns>
		public MSDocumentAccess GetCurrentUserAccess()
		{
			MSDocumentAccess access = MSDocumentAccess.CheckIn;

			if ( !IsCheckedOutToCurrentUser() )
			{
				access =  MSDocumentAccess.ReadOnly;
			}

			return access;
		}

		/// <summary>
		/// Uploads a brand new SharePoint document to the text file repository.
		/// </summary>
		/// <returns>errno = SUCCESS or FAILED</returns>
		public int UploadNewDocument ()
		{
			int rval = E_OP_FAIL;

			if ( null == ECDirNode || null == LocalFilename )
			{
			   return rval;
			}

			Log.BeginFunction("SPManagedDocument::UploadNewDocument");

			try
			{
				string serverFilename = null;
				
				NavNode insertedNode = ECOMProvider.InsertFile ( ECDirNode, LocalFilename, ref serverFilename );
				
				if ( null != insertedNode )
				{
				    ServerFilename = serverFilename;
					m_ecFileKey = insertedNode.Key;
				}

				// SUCCESS is returned whenever InsertFile does not throw. A null node leaves
				// ServerFilename and the key as they were.
				rval = SUCCESS;
			}
			catch ( BatchExecutionTerminatedException ex )
			{
				// A user cancel is not reported, but in every failure case the local file is
				// deleted.
				if ( null != ex.InnerException )
				{
					if ( typeof(Bentley.EC.Persistence.Operations.FileTransferCancelException) != (ex.InnerException.GetType()) )
					{
						Log.Error(string.Format("SPManagedDocument::UploadNewDocument caught BatchExecutionTerminatedException: {0}", ex.InnerException.GetType().FullName));
						Log.Error(ex.InnerException.Message);

						StartPointMessageBox.Show (ex.InnerException.Message,
													Utilities.GetLocalizedString("Caption_Error"),
													MessageBoxButtons.OK, 
													MessageBoxIcon.Stop);
					}
				}

				// delete the local file
				
				try 
				{
					File.Delete(this.LocalFilename); 
				}
				catch (Exception) 
				{
				}
			}
			catch ( Exception ex )
			{
				Log.Error(string.Format("SPManagedDocument::UploadNewDocument caught exception: {0}", ex.GetType().FullName));
				Log.Error(ex.Message);

				StartPointMessageBox.Show (ex.Message,
				                            Utilities.GetLocalizedString("Caption_Error"),
											MessageBoxButtons.OK, 
											MessageBoxIcon.Stop);				

				// delete the local file
				
				try 
				{
					File.Delete(this.LocalFilename); 
				}
				catch (Exception) 
				{
				}
			}
			finally
			{
				Log.EndFunction("SPManagedDocument::UploadNewDocument");
			}

			return rval;
		}

		/// <summary>
		/// This gets called by the event handler to handle file checkin and file undo checkout.  Checkin_Proto.
		/// </summary>
        public void Closed()
        {
			// Check-in on close runs only after Closing has set m_isClosing, only when this
			// session checked the file out, and only while the server still shows it checked out
			// to this user.
			if (this.m_isClosing)
			{
				try
				{
					if (this.m_isCheckOutModeSet)
					{
						if (this.IsCheckedOutToCurrentUser())
						{
							switch (this.CheckInWhenClosed)
							{
								case eCheckInOption.CheckIn:
								{
									PutEx(MSDocumentPutMode.Commit);
									break;
								}
								case eCheckInOption.LeaveCheckedOut:
								{
									PutEx(MSDocumentPutMode.UpdateTemp);
									break;
								}
								case eCheckInOption.UndoCheckOut:
								{
									PutEx(MSDocumentPutMode.Discard);
									break;
								}
							}
						}
					}
				}
				catch (FileTransferCancelException ex)
				{
					StartPointMessageBox.Show(ex.Message,
						Utilities.GetLocalizedString("Caption_Information"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					Log.DisplayMessage(ex.Message);
					StartPointUstationHooks.HandleExceptions(this, "Error_SharePointCheckin", ex);
				}
			}

			// The closing flag is always cleared, so a later close starts fresh even when the put
			// above failed.
			if (m_isClosing)
			{
				m_isClosing = false;
			}
        }

		/// <summary>
		/// This gets called by the event handler to set member fields so as to make sure the check-in function can be run successfully.  Checkin_Proto.
		/// </summary>
		public void Closing()
		{
			PerfTestLogFile.StartUploadTest(ServerFilename);

			PerfTestLogFile.AddUploadTimeStamp(ServerFilename, "beforeDialog");

			// The organizer dialog, which sets the check-in choice, is shown only when no check-in
			// option is fixed for the session or it is SHOWN_SFM.
			if (eCheckinOpt.UNKNOWN == MSSession.CheckinOpt || eCheckinOpt.SHOWN_SFM == MSSession.CheckinOpt)
			{
			    StartPointUstationHooks.ShowOrganizer(MSSession.DesignFilesList, eOrganizerEventTrigger.FileClose);
			}

			PerfTestLogFile.AddUploadTimeStamp(ServerFilename, "afterDialog");


			// The flag is set last so Closed acts only after the organizer has run.
			this.m_isClosing = true;
		}

		public void UpdateLocalCopy ()
		{
			try
			{
				MSDocumentFetchMode fetchMode = MSDocumentFetchMode.ReferenceFile;

				// A file already checked out to this user is fetched with OpenEx, so the checkout
				// is kept. Any other file gets a read-only copy-out.
				if ( IsCheckedOutToCurrentUser() ) // MDL_PROJECTCHECKEDOUT
				{
					fetchMode = MSDocumentFetchMode.OpenEx;
				}

				Fetch ( fetchMode, 0 );
			}
			catch ( ResourceNotExistException )
			{
			}
		}

		public void ConstructNewLocalFileName ()
		{
			if ( null != ECDirNode )
			{
				if ( null != m_ecBaseFileName )
				{
					// The cached local filename is cleared first, so any failure below leaves it
					// null rather than pointing at an old path.
					string dirPath = null;

					this.m_localFilename = null;

					try
					{
						dirPath = ECOMProvider.GetFolderLocation ( ECDirNode );
						if ( null != dirPath )
						{
							string itemName = m_ecBaseFileName;
							
							m_localFilename = Path.Combine (dirPath, itemName);
						}
						else
						{
							StartPointMessageBox.Show (Utilities.GetLocalizedString("Error_InvalidDirectoryPath"), 
								Utilities.GetLocalizedString("Caption_Information"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Information);

							// This throw is caught just below. The type check there keeps the user
							// from seeing a second dialog for the same failure, and the exception
							// is rethrown.
							throw new DirectoryNotFoundException(Utilities.GetLocalizedString("Error_InvalidDirectoryPath"));
						}
					}
					catch ( Exception ex )
					{
					    if ( ex as DirectoryNotFoundException == null )
						{
							StartPointMessageBox.Show (string.Format(Utilities.GetLocalizedString("Error_FileSaveAs_LocalDirectoryNotExist"), dirPath), 
								Utilities.GetLocalizedString("Caption_Information"),
								MessageBoxButtons.OK, 
								MessageBoxIcon.Information);
						}
						throw;
					}
				}
			}
		}

		public void ConstructNewServerFileName ()
		{
			if ( null != ECDirNode && null != m_ecBaseFileName )
			{
				m_serverFilename = null;

				try
				{
					string dirPath = ECOMProvider.GetMonikerByNode ( ECDirNode );

					if ( null != dirPath )
					{
						string itemName = m_ecBaseFileName;
						// The server name is the folder moniker joined to the base name with a
						// slash, for example folder moniker A and base name b.dgn give A/b.dgn.
						// Errors are logged and leave m_serverFilename null.
						m_serverFilename = dirPath + "/" + itemName;
					}
				}
				catch ( Exception ex )
				{
					Log.Error(ex.Message);
				}
			}
		}

		public void EnsureLocalDirectoryExists ()
		{
			if ( null != ECDirNode )
			{
				string dirPath = null;

				try
				{
					dirPath = ECOMProvider.GetFolderLocation ( ECDirNode );
					// A null dirPath makes Directory.CreateDirectory throw ArgumentNullException,
					// which reaches the catch below. There the user is shown a message and the
					// exception is rethrown.
					if ( !Directory.Exists ( dirPath ) )
					{
						Directory.CreateDirectory ( dirPath );
					}
				}
				catch ( Exception )
				{
					StartPointMessageBox.Show (string.Format(Utilities.GetLocalizedString("Error_FileSaveAs_LocalDirectoryNotExist"), dirPath), 
						Utilities.GetLocalizedString("Caption_Information"),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information);

					throw;
				}
			}
		}

		public string GetServerFilename()
		{
			return this.ServerFilename;
		}

		// static methods

		public static NavNode GetECNodeFromServerFileNameIfAuthenticated ( string serverFileName )
		{
			try
			{
				return ECOMProvider.GetNodeByMoniker(serverFileName);
			}
			catch (ClosedRepositoryException)
			{
			}
            catch (Exception ex)
            {
                StartPointMessageBox.Show(ex.Message);
                Log.Error(ex.Message);
            }
            return null;
		}

		public static ECTypedKey GetECKeyFromMoniker ( string spMoniker, bool doThrow )
		{
		    try
		    {
				NavNode node = ECOMProvider.GetNodeByMoniker(spMoniker);
				
				if ( null != node )
				{
				    return node.Key;
				}
				
				return null;
		    } 
			catch ( Exception ex )
		    {
			    // With doThrow false, errors are swallowed and the result is null, the same as for
			    // a moniker with no node.
			    if ( doThrow )
			    {
				    throw ex;
			    }
		    }

		    return null;
		}

		public static string GetLocalFileNameFromServerFileName(string sServerFilename)
		{
			return ECOMProvider.GetFileLocation(sServerFilename);
		}

		public static bool IsSharepointFile(String localFileName)
		{
			if (null == localFileName)
			{
				return false;
			}

			return ECOMProvider.IsSharePointFile(localFileName);
		}

		public SPManagedDocument GetReferenceFromServer( string sRefRelativeFilename, MSDocumentFetchMode fetchMode, bool displayFileNotFoundErrors, bool addToSessionManager)
		{
			SPManagedDocument rval = new SPManagedDocument();

			rval.ServerFilename = Utilities.GetFullPath(ServerFilename, false, sRefRelativeFilename);

			int errno = E_OP_FAIL;

			try
			{
				// The server is contacted only when the reference is not checked out to this user
				// or its local copy is missing. Otherwise the existing local copy is used.
				if ( !rval.IsCheckedOutToCurrentUser() || !File.Exists(rval.LocalFilename)) 
				{
					// FetchEx can rethrow a stored fetch exception. Only ResourceNotExistException
					// and FileTransferCancelException are handled here, and both give null.
					if ( SUCCESS != rval.FetchEx(fetchMode, 0 ))
					{
						return null;
					}
				}

				if (null != rval && addToSessionManager)
				{
					MSSession.AddSPManagedDocumentToList(rval);
				}

				errno = SUCCESS;
			}
			catch (ResourceNotExistException)
			{
				String verify = string.Format(Utilities.GetLocalizedString("Error_ReferenceFile_NotFound"), rval.ServerFilename);

				if (displayFileNotFoundErrors)
				{

				    StartPointMessageBox.Show (verify, 
					    Utilities.GetLocalizedString("Error_ReferenceFileNotFound"),
					    MessageBoxButtons.OK, 
					    MessageBoxIcon.Exclamation);
				}
				else
				{
					Log.DisplayMessage(verify);				
				}
			}
			catch (FileTransferCancelException)
			{
				return null;
			}


			if (SUCCESS == errno)
			{
				return rval;
			}

			return null;
		}

	    public void AddChildDoc( SPManagedDocument spChildDoc)
		{
			if (null == m_ChildDocs)
			{
				m_ChildDocs = new Dictionary<string, SPManagedDocument>();
			}

		    if (null != spChildDoc && null != spChildDoc.LocalFilename)
		    {
			    // Child docs are keyed by the exact local path, so differing case makes separate
			    // entries. The first document added for a path is kept.
			    if (false == m_ChildDocs.ContainsKey(spChildDoc.LocalFilename))
			    {
				    m_ChildDocs.Add(spChildDoc.LocalFilename, spChildDoc);
			    }
		    }
		}

	    public bool IsShareable()
		{
			return false;
		}

		public void AddRasterRef ( SPManagedDocument spRasterRef )
		{
			if ( null == m_RasterRefs )
			{
				m_RasterRefs = new Dictionary<string, SPManagedDocument>();
			}

			if ( null != spRasterRef && null != spRasterRef.LocalFilename )
			{
				// Raster refs are keyed by the lower-cased local path, so paths differing only in
				// case count as one entry and the first added is kept. RemoveRasterRef must
				// lower-case the same way.
				if ( false == m_RasterRefs.ContainsKey(spRasterRef.LocalFilename.ToLower()) )
				{
					m_RasterRefs.Add(spRasterRef.LocalFilename.ToLower(), spRasterRef);
				}
			}
		}

		public void RemoveRasterRef ( SPManagedDocument spRasterRef )
		{
			if ( null != spRasterRef && null != spRasterRef.LocalFilename )
			{
				if ( null != m_RasterRefs && 0 < m_RasterRefs.Count )
				{
					if ( true == m_RasterRefs.ContainsKey(spRasterRef.LocalFilename.ToLower()) )
					{
						m_RasterRefs.Remove(spRasterRef.LocalFilename.ToLower());
					}
				}
			}
		}
		
		public void DeleteDefaultRedFileIfNecessary ()
		{
			NavNode defRedECNode = ECOMProvider.GetNodeByMoniker ( Utilities.GetFullPath(this.ServerFilename, false, Utilities.GetDefaultRedFilename(this.LocalFilename)) );

			if ( null != defRedECNode )
			{
				ECOMProvider.PurgeLocalCopies ( defRedECNode, false );
			}
		}

		public int GetImageIndex ()
		{
			return ImageServiceImageList.GetImageIndex(StartPointUstationHooks.CurrentRepositoryConnection, ECDirNode.CollapsedImageID);
		}

		public Hashtable FileDocLibProperties
		{
			get
			{
				// The cache is rebuilt when empty or flagged. The flag is cleared even when the
				// node lookup fails, and a missing entry leaves the previous table in place.
				if (null == m_FileDocLibProperties || this.NeedsUpdateFileDocLibProperties )
				{
					if ( null != ECFileKey )
					{
						if ( 0 == GetECFileNodeFromECFileKey() )
						{
							if ( ((IReadAndRemoveNamedValues<object>)ECFileNode.ExtendedData).ContainsKey("FileDocLibProperties") )
							{
							    m_FileDocLibProperties = (Hashtable) ((IReadAndRemoveNamedValues<object>)ECFileNode.ExtendedData)["FileDocLibProperties"];
							}
						}
					}
					this.NeedsUpdateFileDocLibProperties = false;
				}
				return m_FileDocLibProperties;
			}
		}

		public Hashtable DocLibProperties
		{
			get 
			{
				// Library properties are read once and never refreshed while the table is
				// non-null.
				if (null == m_DocLibProperties)
				{
					if ( null != ECDirKey )
					{
						if ( 0 == GetECDirNodeFromECDirKey() )
						{
							if ( ((IReadAndRemoveNamedValues<object>)ECDirNode.ExtendedData).ContainsKey("DocLibProperties") )
							{
							    m_DocLibProperties = (Hashtable) ((IReadAndRemoveNamedValues<object>)ECDirNode.ExtendedData)["DocLibProperties"];
							}
						}
					}
				}

				return m_DocLibProperties;
			}
		}

		public bool EnableMinorVersion
		{
			get 
			{ 
				if ( null != DocLibProperties )
				{
					// Convert.ToBoolean returns false for a missing key, so an absent setting
					// counts as disabled.
					return (Convert.ToBoolean (DocLibProperties["EnableMinorVersion"]));
				}

				return false;
			}
		}

		public bool RequireCheckOut
		{
			get 
			{
				if ( null != DocLibProperties )
				{
					return (Convert.ToBoolean (DocLibProperties["RequireCheckout"]));
				}
					
				return false;
			}
		}
	 
		public Hashtable GeneralProperties
		{
			get 
			{
				// An empty cache forces a title-block refresh, so the first read always loads
				// properties. GetECFileNodeDocumentProperties then clears the flag.
				if ( null == m_GeneralProperties )
				{
					this.TitleBlockNeedsUpdate = true;
				}

				if (null != ECFileKey && this.TitleBlockNeedsUpdate)
				{
					if ( 0 == GetECFileNodeFromECFileKey() )
					{ 
						m_GeneralProperties = GetECFileNodeDocumentProperties (ECFileNode);
					}
				}

				return m_GeneralProperties;
			}
		}

		public string DocLibTitle
		{
			get 
			{
				if (null != FileDocLibProperties) 
				{
					return Convert.ToString (FileDocLibProperties["Title"]);
				}
				
				return null;
			}
		}

		public string DocLibImageUrl
		{
			get
			{
				if (null != FileDocLibProperties)
				{
					return Convert.ToString (FileDocLibProperties["ImageUrl"] );
				}
				
				return null;
			}
		}

		public ArrayList VersionHistory
		{
			get { return m_VersionHistory; }
		}

		public ArrayList GetVersionHistory ()
		{
			return null;
		}

		public eCheckInType CheckInType
		{
			get { return m_CheckInType; }
			set { m_CheckInType = value; }
		}

		public Hashtable DocPropertyChangeSet
		{
			get
			{
				if ( null == m_DocPropertyChangeSet )
				{
					m_DocPropertyChangeSet = new Hashtable();
				}
				return m_DocPropertyChangeSet;
			}
		}

		public string ECMoniker
		{
			get 
			{
				// The moniker defaults to the current server filename on first read and stays
				// fixed after that, even if the server filename later changes.
				if ( null == m_ecMoniker )
				{
					m_ecMoniker = m_serverFilename;
				}
				return m_ecMoniker; 
			}
			set 
			{ 
				m_ecMoniker = value; 
			}
		}

		public void UpdateDocumentPropertiesAndTitleBlocks()
		{
			ECOMProvider.UpdateDocumentPropertiesAndTitleBlocks(this, MSSession.TitleBlockChangeSet);
		}
		public bool NeedsUpdateFileDocLibProperties
		{
			get { return m_needsUpdateFileDocLibProperties; }
			set { m_needsUpdateFileDocLibProperties = value; }
		}


		public int CheckInSingleFile()
		{
			int rval = E_OP_FAIL;
			
			try
			{
				Dictionary<string, SPManagedDocument> spFileDict = new Dictionary<string, SPManagedDocument>();

				// Checkout mode is set here so that a file checked out outside this session can
				// still be checked in by the automatic path below.
				if (MSDocumentAccess.CheckIn == GetAvailableAccess())
				{
					m_isCheckOutModeSet = true;
				}

				// A null LocalFilename makes Add throw, and the catch below turns that into
				// E_OP_FAIL.
				spFileDict.Add(this.LocalFilename, this);

				if (eCheckinOpt.UNKNOWN == MSSession.CheckinOpt || eCheckinOpt.SHOWN_SFM == MSSession.CheckinOpt)
				{
				    StartPointUstationHooks.ShowOrganizer(spFileDict, eOrganizerEventTrigger.SingleFileCheckIn);
				}
				else
				{
					if (m_isCheckOutModeSet)
					{						
						// Without the organizer, the session's default check-in type and put mode
						// are used, with an automatic comment naming the current user.
						eCheckInType docType = MSSession.CheckinType_NOSFM;
						m_CheckInType = docType;
						String desComment = string.Format(Utilities.GetLocalizedString("General_AutoCheckinComment"), 
							ECOMProvider.GetCurrentUser());
						m_CheckInComment = desComment;
					
						this.PutEx(MSSession.PutMode_NOSFM);
					}
				}

				// SUCCESS means no exception was raised. It does not mean the file was checked in,
				// for example when the organizer was shown or checkout mode was not set.
				rval = SUCCESS;
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message);

				rval= E_OP_FAIL;
			}
			return rval;
		}

		#region IDisposable Members
		/// <summary>
		/// Nothing is held that needs releasing, so disposing has no effect.
		/// </summary>
		protected virtual void Dispose( bool isDisposing )
		{
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize( this );
	
		}
	#endregion

	///
	/// Checkin_Proto: Checkin related events
	///
		public bool DelayCommitCheckInAction
		{
			get { return m_delayCommitCheckInAction; }
			set { m_delayCommitCheckInAction = value;}
		}

		public bool TitleBlockNeedsUpdate
		{
			get { return m_TitleBlockNeedsUpdate; }
			set { m_TitleBlockNeedsUpdate = value; }
		}
	}
}
