/*
 * Tracks one Web Mapping Service server, identified by its GetCapabilities URL, and the state of
 * fetching its capabilities document. UpdateCapabilities cancels any pending fetch and starts a
 * CapabilitiesRetriever. Its done event reaches RetrieverResponseHandlerImpl, which parses the
 * downloaded file with CreateCapabilitiesObject and hands the result to CapabilitiesUpdated. There
 * the SRS and image-format lists are filled and the capabilities are stored. Every
 * connection-state change goes through SetConnectionState, which raises the static StateChanged
 * delegate, while title, abstract and size limits are read lazily from the stored capabilities and
 * cached in fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.XPath;

using msclr;

namespace Bentley.WmsClient
{
    /// <summary>
    /// Defines a server of type Web Mapping Service (WMS).
    /// </summary>
    public class Server : IComparable
    {
        #region Internal Types
        /// <summary>
        /// Signature shared by the static StateChanged and CapabilitiesChanged notifications; the
        /// argument is the server whose state changed.
        /// </summary>
        internal delegate void ServerStateChanged(Server server);
        #endregion
        #region Private Variables
        /// <summary>
        /// The retriever whose answer is awaited; answers from any other retriever are ignored.
        /// </summary>
        private Retriever m_currentRequest;
        /// <summary>
        /// Parsed capabilities of the last accepted response, or null while none is stored.
        /// </summary>
        private Capabilities m_capabilities;
        private string m_title;
        private string m_abstract;
        private string m_maxHeight;
        private string m_maxWidth;
        private string m_getMapUrl;
        private string m_getCapabilities;
        private string m_getCapabilitiesVersion;
        /// <summary>
        /// Version choice for the current request; UpdateCapabilities may replace UseInputVersion
        /// with Use111 before building the request.
        /// </summary>
        private VersionStringValue m_versionStringInCurrentRequest;
        private ConnectionState m_connectionState;
        private string m_exceptionMessage;
        private object m_exceptionObject;
        private Exception m_capabilitiesException;
        private string[] m_srsIDs;
        /// <summary>
        /// Image formats in the order GetFormatIndex first registered them; entries are only
        /// appended, so an index once handed out keeps naming the same format.
        /// </summary>
        private ArrayList m_formatIDs;
        private bool m_favorite;
        /// <summary>
        /// True until a capabilities response shows the exception clause in its request URL; it is
        /// then cleared and the request is repeated without the clause.
        /// </summary>
        private bool m_includeExceptionClause;
        /// <summary>
        /// Favorite flag as edited in a settings panel before being committed; the Favorite setter
        /// overwrites it too.
        /// </summary>
        private bool editor_favorite;
        /// <summary>
        /// Set by UpdateCapabilities to whether login details were found for this server.
        /// </summary>
        private bool requires_login;

        internal bool EditorFavorite
        {
            get
            {
                return editor_favorite;
            }
            set
            {
                editor_favorite = value;
            }
        }
        internal bool RequiresLogin
        {
            get
            {
                return requires_login;
            }
            set
            {
                requires_login = value;
            }
        }

        #endregion Private Variables

        #region Internal Events
        /// <summary>
        /// Static, so one handler list serves every Server instance, and handlers tell servers
        /// apart by the argument.
        /// </summary>
        internal static ServerStateChanged StateChanged;
        internal static ServerStateChanged CapabilitiesChanged;
        #endregion

        /// <summary>
        /// Built from the stored capabilities, so it can only be read while capabilities are
        /// present.
        /// </summary>
        private Uri Uri
        {
            get
            {
                return new Uri(m_capabilities.GetCapabilitiesRequestURL);
            }
        }
        private object ExceptionObject
        {
            get
            {
                return m_exceptionObject;
            }
            set
            {
                m_exceptionObject = value;
            }
        }
        /// <summary>
        /// Cancels the pending retriever first, so its later answer no longer matches
        /// m_currentRequest and is dropped. It then forgets the capabilities and sets the state to
        /// None.
        /// </summary>
        private void ResetCapabilities()
        {
            Retriever request = m_currentRequest;
            if (null != request)
            {
                request.Cancel();
            }
            m_currentRequest = null;
            m_capabilities = null;
            SetConnectionState(ConnectionState.None, null);
        }
        /// <summary>
        /// Returns the cached abstract; otherwise reads it from the stored capabilities, returning
        /// null and caching nothing while there are none.
        /// </summary>
        private string GetAbstract(bool required)
        {
            if (null != m_abstract)
            {
                return m_abstract;
            }
            Capabilities capabilities = DoGetCapabilities(required);
            if (null == capabilities)
            {
                return null;
            }
            m_abstract = capabilities.ServiceAbstract;
            return m_abstract;
        }
        /// <summary>
        /// Tries to parse the file as it is. If that throws, it copies the file to a temporary file
        /// with the DOCTYPE removed and parses the copy. If both attempts fail, the original is
        /// parsed once more so its exception reaches RetrieverResponseHandlerImpl, which turns it
        /// into a connection state.
        /// </summary>
        private Capabilities CreateCapabilitiesObject(string xmlFile)
        {
            try
            {
                Capabilities capabilities = new Capabilities(xmlFile, this);
                return capabilities;
            }
            catch (System.Exception)
            {
            }
            Capabilities capabilities2 = null;
            string temporaryFile = System.IO.Path.GetTempFileName();
            if (Utilities.CopyFileAndStripDoctype(temporaryFile, xmlFile))
            {
                try
                {
                    capabilities2 = new Capabilities(temporaryFile, this);
                }
                catch (System.Exception)
                {
                }
            }
            // The temporary copy is deleted whether or not it parsed.
            System.IO.File.Delete(temporaryFile);
            if (null != capabilities2)
            {
                return capabilities2;
            }
            return new Capabilities(xmlFile, this);
        }
        private void DebugCapabilities(string fileName)
        {
            string dir;
            // When the MS_WMSDEBUG_CAPABILITIES configuration variable names a folder, the
            // downloaded document is copied there under the host name, and a trailing backslash is
            // added to the folder if missing.
            dir = Utilities.StringFromCfgVar("MS_WMSDEBUG_CAPABILITIES");
            if (null != dir)
            {
                if (!dir.EndsWith("\\"))
                {
                    dir = dir + "\\";
                }
                string fileNM;
                int index;
                string hostName;
                hostName = Uri.Host;
                fileNM = dir + hostName + ".xml";
                // Tries host.xml, then host0.xml, host1.xml and so on until a free name is found.
                // Example: with h.xml and h0.xml already present for host h, the copy is written
                // to h1.xml.
                for (index = 0; System.IO.File.Exists(fileNM); ++index)
                {
                    fileNM = dir + hostName + index + ".xml";
                }
                System.IO.File.Copy(fileName, fileNM, true);
            }
        }
        /// <summary>
        /// Only responses from a CapabilitiesRetriever are handled, and the downloaded temporary
        /// file is deleted once handling returns, so nothing may keep its path afterwards.
        /// </summary>
        void RetrieverResponseHandler(object sender, RetrieverDoneArgs ea)
        {
            CapabilitiesRetriever cRet = sender as CapabilitiesRetriever;
            if (null != cRet)
            {
                RetrieverResponseHandlerImpl(cRet, ea);
                File.Delete(ea.DestinationFile);
            }
        }
        /// <summary>
        /// Takes the answer of a capabilities request: a document read is the server's new capabilities, anything
        /// else sets the connection state that tells what went wrong.
        /// </summary>
        private void RetrieverResponseHandlerImpl(CapabilitiesRetriever retriever, RetrieverDoneArgs ea)
        {
            // A response from a cancelled or superseded request is dropped without touching any
            // state.
            if (retriever != m_currentRequest)
                return;
            // Cleared before the outcome is handled, so a second response from the same retriever
            // is ignored.
            m_currentRequest = null;
            if (CompletionReason.TimedOut == ea.Reason)
            {
                SetConnectionState(ConnectionState.TimedOut, ea.Message);
                return;
            }
            if (CompletionReason.Completed != ea.Reason)
            {
                SetConnectionState(ConnectionState.HaveException, ea.Message);
                return;
            }
            Capabilities capabilities;
            try
            {
                capabilities = CreateCapabilitiesObject(ea.DestinationFile);
            }
            catch (Exception e)
            {
                m_capabilitiesException = e;
                // XML syntax errors are reported as a parsing failure; any other parse exception
                // is reported as a response in the wrong format.
                SetConnectionState((e is System.Xml.XmlException) ? ConnectionState.ParsingServerResponse : ConnectionState.IncorrectFormat, e.Message);
                return;
            }
            try
            {
                CapabilitiesUpdated(capabilities);
                // DebugCapabilities reads the host from m_capabilities, so it runs only when the
                // document was stored. It is skipped after the exception-clause retry, because
                // ResetCapabilities has then left m_capabilities null.
                if (null != m_capabilities)
                    DebugCapabilities(ea.DestinationFile);
            }
            catch (Exception e)
            {
                // Failures inside CapabilitiesUpdated, such as a document with no usable
                // coordinate systems, end as UnknownError.
                m_capabilitiesException = e;
                SetConnectionState(ConnectionState.UnknownError, e.Message);
            }
        }

        /// <summary>
        /// Only PNG, JPEG and GIF map formats are accepted, compared exactly and case-sensitively.
        /// </summary>
        private bool MapImageFormatSupported(string formatID)
        {
            if(!formatID.Equals("image/png") &&
                !formatID.Equals("image/jpeg") &&
                !formatID.Equals("image/gif")) 
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Upper-cases each name and keeps first occurrences in their order, falling back to
        /// EPSG:4326 when the list is empty. Example: "epsg:4326", "EPSG:4326", "crs:84" become
        /// "EPSG:4326", "CRS:84".
        /// </summary>
        private void SetSrsIDs(string[] names)
        {
            ArrayList temp = new ArrayList();
            for (int i = 0; i < names.Length; ++i)
            {
                string str = names[i].ToUpper();
                if (!temp.Contains(str))
                    temp.Add(str) ;
            }
            if (temp.Count == 0)
                temp.Add("EPSG:4326");
            m_srsIDs = temp.ToArray(typeof(string)) as string[];
        }

        private void CapabilitiesUpdated(Capabilities newCapabilities)
        {
            int index;
            string[] formats;
            string[] srsIDs = newCapabilities.GetAllSRSStrings(true,true,true);
            // A server offering no usable coordinate system is rejected; the exception is caught
            // in RetrieverResponseHandlerImpl.
            if (0 == srsIDs.Length)
            {
                throw new System.Exception(WmsClientLocalization.GetLocalizedString("NoValidCoordinateSystems"));
            }
            SetSrsIDs(srsIDs);

            formats = newCapabilities.GetAllFormatStrings();
            for (index = 0; index < formats.Length; ++index)
            {
                string formatStr = formats[index];
                    if (MapImageFormatSupported(formatStr))
                    {
                        // Called for its side effect of registering the format in m_formatIDs; the
                        // returned index is not needed here.
                        this.GetFormatIndex(formatStr);
                    }

            }
            // When the request URL carries an exception clause (a case-sensitive "EXCEPTION"
            // match) and the clause is still enabled, this document is discarded. The request is
            // then sent again without the clause, using UseInputVersion. Because the flag stays
            // false afterwards, this happens at most once per Server.
            if (newCapabilities.GetCapabilitiesRequestURL.Contains("EXCEPTION") && m_includeExceptionClause)
            {
                m_includeExceptionClause = false;
                SetConnectionState(ConnectionState.None, null);
                UpdateCapabilities(VersionStringValue.UseInputVersion, m_includeExceptionClause);
            }
            else
            {
                m_capabilities = newCapabilities;
                m_title = newCapabilities.ServiceTitle;
                m_abstract = m_capabilities.ServiceAbstract;
                SetConnectionState(ConnectionState.Current, null);
            }
            // Raised in both branches, including when the document was discarded for a retry.
            if (null != CapabilitiesChanged)
            {
                CapabilitiesChanged(this);
            }
        }
        /// <summary>
        /// Depth-first, with each parent before its children; unnamed layers are left out, but
        /// their children are still visited.
        /// </summary>
        private void AddNamedLayersToList(ArrayList list, Layer layer)
        {
            int i;
            string layerName;
            Layer[] child_layers;

            layerName = layer.Name;
            if (null != layerName && !layerName.Equals(""))
            {
                list.Add(layer);
            }
            child_layers = layer.Layers;
            for (i = 0; i < child_layers.Length; ++i)
            {
                this.AddNamedLayersToList(list, child_layers[i]);
            }

        }

        /// <summary>
        /// The value is cached in the field and returned on later calls, including the "1024"
        /// fallback used when capabilities are missing or give no value.
        /// </summary>
        internal string MaxHeight
        {
            get
            {
                if (null != m_maxHeight)
                {
                    return m_maxHeight;
                }
                Capabilities capabilities = DoGetCapabilities(true);
                if (null != capabilities)
                {
                    m_maxHeight = capabilities.ServiceMaxHeight;
                }
                if (null == m_maxHeight || 0 == m_maxHeight.Length)
                {
                    m_maxHeight = "1024";
                }
                return m_maxHeight;
            }
        }
        internal string MaxWidth
        {
            get
            {
                if (null != m_maxWidth)
                {
                    return m_maxWidth;
                }
                Capabilities capabilities = DoGetCapabilities(true);
                if (null != capabilities)
                {
                    m_maxWidth = capabilities.ServiceMaxWidth;
                }
                if (null == m_maxWidth || 0 == m_maxWidth.Length)
                {
                    m_maxWidth = "1024";
                }

                return m_maxWidth;
            }
        }
        internal bool Favorite
        {
            get
            {
                return this.m_favorite;
            }
            // Setting Favorite also resets the editor copy, so any pending edit is overwritten.
            set
            {
                this.m_favorite = value;
                this.editor_favorite = value;
            }
        }
        /// <summary>
        /// Case-sensitive substring test on the title and/or the capabilities URL; an empty
        /// specifier never matches.
        /// </summary>
        internal bool MatchesSpecifier(string specifier, bool testTitle, bool testUri)
        {
            if (specifier.Length == 0)
            {
                return false;
            }
            if (testTitle)
            {
                if (null != m_title && m_title.Contains(specifier))
                {
                    return true;
                }
            }
            if (testUri)
            {
                if (null != m_getCapabilities && m_getCapabilities.Contains(specifier))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns only the stored capabilities and never starts a request. The result is null
        /// until a response has been processed, and again after ResetCapabilities.
        /// </summary>
        internal Capabilities DoGetCapabilities(bool required)
        {
            if (null != m_capabilities)
            {
                return m_capabilities;
            }
            return null;

        }
        internal string GetCapabilitiesRequestURL
        {
            get
            {
                // m_getCapabilities is set by the constructor, so the capabilities document is
                // consulted only when the server was created with a null URL.
                if (null == m_getCapabilities)
                {
                    Capabilities capabilities = DoGetCapabilities(true);
                    m_getCapabilities = capabilities.GetCapabilitiesRequestURL;
                }
                return m_getCapabilities;
            }
        }

        internal string GetMapRequestURL
        {
            get
            {
                // Once capabilities are present, their GetMap URL takes precedence; the stored
                // value serves only before that.
                if (null != m_capabilities)
                {
                    return m_capabilities.GetMapRequestURL;
                }
                return m_getMapUrl;
            }
            set
            {
                this.m_getMapUrl = value;
            }
        }

        internal string GetCapabilitiesRequestVersion
        {
            get
            {
                if (null == m_getCapabilities)
                {
                    Capabilities capabilities = DoGetCapabilities(true);
                    m_getCapabilitiesVersion = capabilities.Version;
                    
                }
                return m_getCapabilitiesVersion;
            }

        }
        /// <summary>
        /// Get all named layers in a list
        /// </summary>
        internal Layer[] GetAllNamedLayers()
        {
            Layer[] layers;
            Capabilities capabilities;
            System.Collections.ArrayList namedLayers = new System.Collections.ArrayList();
            capabilities = DoGetCapabilities(true);
            // Returns null when there are no capabilities or no layer array, and an empty array
            // for zero top-level layers. Otherwise it returns every named layer at any depth, in
            // depth-first order.
            if (null == capabilities)
            {
                return null;
            }
            layers = capabilities.Layers;
            if (null == layers)
            {
                return null;
            }
            if (0 == layers.GetLength(0))
            {
                return new Layer[0];
            }
            for (Int32 i = 0; i < layers.Length; ++i)
            {
                this.AddNamedLayersToList(namedLayers , layers[i]);
            }

            return namedLayers.ToArray(typeof(Layer )) as Layer[];
        }


        /// <summary>
        /// Case-insensitive lookup in the SRS list, returning -1 when absent; the list stays empty
        /// until capabilities are processed.
        /// </summary>
        internal int GetSrsIndex(string srsID)
        {
            int index;
            string[] srsIDs = m_srsIDs;
            string requestedSrs = srsID.ToUpper();
            for (index = 0; index < srsIDs.Length; ++index)
            {
                if (srsIDs[index].ToUpper().Equals(requestedSrs))
                {
                    return index;
                }
            }
            return -1;
        }

        internal BaseGCSWrapper GetSRS(string srsID)
        {
            return BaseGCSWrapper.GetGCSWrapper(srsID.ToUpper());
        }

        internal string GetSrsString(int index)
        {
            return m_srsIDs[index];
        }
        /// <summary>
        /// Builds one GCS wrapper per stored SRS string in the same order, so positions match
        /// GetSrsIndex and GetSrsString.
        /// </summary>
        internal BaseGCSWrapper[] GetSrsArray()
        {
            int i;
            string[] sIDs = m_srsIDs;
            int length = sIDs.Length;
            BaseGCSWrapper[] srsArray = new BaseGCSWrapper[length];
            for (i = 0; i < length; ++i)
            {
                srsArray[i] = BaseGCSWrapper.GetGCSWrapper(sIDs[i]);
            }
            return srsArray;
        }
        internal int GetFormatIndex(string formatID)
        {
            if (!m_formatIDs.Contains(formatID))
            {
                m_formatIDs.Add(formatID);
            }
            return m_formatIDs.IndexOf(formatID);
        }
        internal string GetFormatString(int index)
        {
            return m_formatIDs[index] as string;
        }
        internal ArrayList GetFormatsArray()
        {
            // Returns the live list held by this server, the same one GetFormatIndex appends to.
            return m_formatIDs;
        }
        internal Capabilities Capabilities
        {
            get
            {
                return m_capabilities;
            }
        }
        internal string ServerStatus
        {
            get
            {
                // Detailed localized message for the state; None and Current both give an empty
                // string.
                switch (m_connectionState)
                {
                    case ConnectionState.None:
                        return string.Empty;
                    case ConnectionState.Current:
                        return string.Empty;
                    case ConnectionState.HaveException:
                        return WmsClientLocalization.GetLocalizedString("haveException");
                    case ConnectionState.TimedOut:
                        return WmsClientLocalization.GetLocalizedString("ServerTimedOut");
                    case ConnectionState.WaitingForServer:
                        return WmsClientLocalization.GetLocalizedString("WaitingForServer");
                    case ConnectionState.ParsingServerResponse:
                        return WmsClientLocalization.GetLocalizedString("ErrorParsing");
                    case ConnectionState.ServerException:
                        return WmsClientLocalization.GetLocalizedString("ServerException");
                    case ConnectionState.IncorrectFormat:
                        return WmsClientLocalization.GetLocalizedString("ResponseInIncorrectFormat");
                    case ConnectionState.UnknownError:
                        return WmsClientLocalization.GetLocalizedString("ServerOrConnError");
                    default:
                        return "";
                }
            }
        }
        internal string GeneralServerStatus
        {
            get
            {
                // Coarse localized label: empty, connected, connecting, or a single error text
                // shared by every failure state.
                switch(m_connectionState)
                {
                    case ConnectionState.None:
                        return string.Empty;
                    case ConnectionState.Current:
                        return WmsClientLocalization.GetLocalizedString("connected");
                    case ConnectionState.HaveException:
                    case ConnectionState.TimedOut:
                    case ConnectionState.ParsingServerResponse:
                    case ConnectionState.ServerException:
                    case ConnectionState.IncorrectFormat:
                    case ConnectionState.UnknownError:
                        return WmsClientLocalization.GetLocalizedString("error");
                    case ConnectionState.WaitingForServer:
                        return WmsClientLocalization.GetLocalizedString("Connecting");
                }
                return "";
            }
        }
        internal string Title
        {
            get
            {
                // Before capabilities arrive, the capabilities URL stands in for the title, and
                // that fallback is not cached.
                if (null == m_title)
                {
                    Capabilities capabilities = DoGetCapabilities(true);
                    if (null == capabilities)
                    {
                        return m_getCapabilities;
                    }
                    m_title = capabilities.ServiceTitle;
                }
                return m_title;
            }
        }
        internal ConnectionState ConnectionState
        {
            get
            {
                return this.m_connectionState;
            }
        }
        internal string ExceptionMessage
        {
            get
            {
                if (null == m_exceptionMessage)
                {
                    return string.Empty;
                }
                return m_exceptionMessage;
            }
        }
        internal void SetConnectionState(ConnectionState value, string exceptionMessage)
        {
            // The message is stored before the state and the notification, so StateChanged
            // handlers see both together.
            m_exceptionMessage = exceptionMessage;
            m_connectionState = value;
            if (null != StateChanged)
            {
                StateChanged(this);
            }
        }
        internal Layer[] Layers
        {
            get
            {
                Capabilities capabilities;
                capabilities = DoGetCapabilities(false);
                if (null == capabilities)
                {
                    return null;
                }
                return capabilities.Layers;
            }
        }

        internal void UpdateCapabilities(VersionStringValue requestedVersionStringValue, bool includeExceptionClause)
        {
            // Restarts the fetch: the old request is cancelled, login details are looked up, and
            // the request is built. m_currentRequest is set before Start so the done handler can
            // recognise the response.
            m_versionStringInCurrentRequest = requestedVersionStringValue;
            ResetCapabilities();
            CapabilitiesRetriever capReq;
            capReq = new CapabilitiesRetriever();
            capReq.m_done += new RetrieverDoneEventHandler(RetrieverResponseHandler);
            String userName;
            String password;
            LoginManager.Login loginInfo;

            userName = null;
            password = null;
            loginInfo = this.GetLoginInfo();
            if (null != loginInfo)
            {
                userName = loginInfo.UserName;
                password = loginInfo.Password;
                this.RequiresLogin = true;
            }
            else
            {
                this.RequiresLogin = false;
            }
            // The final value is just whether a user name was found, overriding the branch above.
            this.RequiresLogin = (userName != null);

            Uri uriToGet = null;
            try
            {
                // An unparsable URL ends in UnknownError and no request starts; ResetCapabilities
                // has already set the state to None.
                uriToGet = Retriever.StringToUri(m_getCapabilities);
            }
            catch(Exception e)
            {
                ExceptionObject = e.ToString();
                SetConnectionState(ConnectionState.UnknownError, e.Message);
                return;
            }
            capReq.Request = new CapabilitiesRequestBuilder(uriToGet, userName, password, includeExceptionClause);
            // Asking for the stored version when none is known falls back to 1.1.1.
            if (null == m_getCapabilitiesVersion && VersionStringValue.UseInputVersion == m_versionStringInCurrentRequest)
            {
                m_versionStringInCurrentRequest = VersionStringValue.Use111;
            }
            switch (m_versionStringInCurrentRequest)
            {
                case VersionStringValue.UseInputVersion:
                    capReq.Request.Version = m_getCapabilitiesVersion;
                    break;
                case VersionStringValue.Use111:
                    capReq.Request.Version = "1.1.1";
                    break;
                case VersionStringValue.Use110:
                    capReq.Request.Version = "1.1.0";
                    break;
                case VersionStringValue.UseNone:
                    // UseNone sends the request with no version.
                    capReq.Request.Version = null;
                    break;
            }
            // Temporary download file, deleted by RetrieverResponseHandler when the retriever
            // reports back.
            capReq.Destination = System.IO.Path.GetTempFileName();
            // Set before Start, so even an immediate response passes the staleness check.
            m_currentRequest = capReq;
            SetConnectionState(ConnectionState.WaitingForServer, null);
            capReq.Start();
        }

        internal void UpdateCapabilities(VersionStringValue requestedVersionStringValue)
        {
            // Shorthand that requests the exception clause.
            UpdateCapabilities(requestedVersionStringValue , true);
        }
        internal Server(string getCapabilities, string getCapabilitiesVersion)
        {
            // A new server starts with an empty SRS list and no formats, both filled when
            // capabilities are processed, and it requests the exception clause until a response
            // shows it.
            m_getCapabilities = getCapabilities;
            m_getCapabilitiesVersion = getCapabilitiesVersion;
            m_formatIDs = new ArrayList();
            m_srsIDs = new string[0];
            m_includeExceptionClause = true;
        }
        public override string ToString()
        {
            // Displays the server by its capabilities URL.
            return GetCapabilitiesRequestURL;
        }
        public LoginManager.Login GetLoginInfo()
        {
            // Login details are looked up by both the capabilities URL and the GetMap URL.
            return LoginManager.Instance.Find(m_getCapabilities, GetMapRequestURL);
        }
        #region IComparable Members
        public virtual int CompareTo(object obj)
        {
            // Orders servers by capabilities URL, ignoring case under the invariant culture, with
            // a null argument counting as smaller; Array.Sort in ServerSet relies on this.
            Server server = obj as Server;
            if (null == obj)
            {
                return 1;
            }
            string x = GetCapabilitiesRequestURL;
            string y = server.GetCapabilitiesRequestURL;
            return StringComparer.InvariantCultureIgnoreCase.Compare(x, y);
        }
        #endregion
    }
}
