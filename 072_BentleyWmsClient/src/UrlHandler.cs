/*
 * Builds WMS request URLs. It keeps the scheme, host, port and path of a base address and holds
 * the query as a case-insensitive table of names and values that can be read, changed and turned
 * back into a URL. UrlHandler parses the incoming query into that table and writes it back,
 * dropping every parameter whose value is empty. WmsRequestBuilder adds the fixed SERVICE, VERSION
 * and EXCEPTION parameters, and the capabilities and map builders add REQUEST and their own
 * parameters in their constructors. GetNormalizedURL reuses the same steps to strip the WMS
 * control parameters from a URL. The remaining types are event arguments for a Retriever and a
 * capabilities retriever.
 */
using System;
using System.Text;

namespace Bentley.WmsClient
{
   public class UrlHandler
    {
        UriBuilder m_uri;
        protected System.Collections.Hashtable m_queryParameters;
        string m_loginUserName;
        string m_loginPassword;

        /// <summary>
        /// Splits the query on '&amp;' and each piece on its first '='. For ?a=1&amp;b=&amp;c it
        /// stores a=1, stores b with an empty value, and skips c because c has no '='. Values are
        /// stored as they appear, without unescaping, and a later duplicate name overwrites the
        /// earlier one, ignoring case.
        /// </summary>
        void ExtractOriginalQuery(string originalQuery)
        {
            // start parsing after the really initial '?'
            int start = 1;

            // Uri.Query is empty when there is no query, and a lone "?" has nothing to parse, so
            // both cases skip the loop.
            if (1 < originalQuery.Length)
            {
                do
                {
                    int end = originalQuery.IndexOf('&', start);
                    if (end < 0)
                        end = originalQuery.Length;

                    int sepIndex = originalQuery.IndexOf('=', start, end-start);
                    if (sepIndex >= 0)
                    {
                        string name = originalQuery.Substring(start, sepIndex-start);
                        string value = originalQuery.Substring(sepIndex+1, end-sepIndex-1);
                        SetParam(name , value);
                    }

                    // position after the boundary ('&' in this case)
                    start = end + 1;
                } while (start < originalQuery.Length);
            }
        }

        void initializeParams(string queryString)
        {
            // The table ignores case, so "version" in the source URL and "VERSION" set later
            // address the same entry.
            m_queryParameters = new System.Collections.Hashtable(StringComparer.OrdinalIgnoreCase);

            ExtractOriginalQuery(queryString);
        }

        /// <summary>
        /// Writes name=value pairs joined by '&amp;'. Hashtable enumeration order is not defined,
        /// so parameters can come out in a different order than they went in.
        /// </summary>
        string getQueryString()
        {
            StringBuilder sb = new StringBuilder();
            var e = m_queryParameters.GetEnumerator();

            if (e.MoveNext())
            {
                do
                {
                    string value = e.Value as string;
                    // In a do-while, continue jumps to the MoveNext condition, so null and empty
                    // values are skipped. This is how RemoveParam takes a parameter out of the
                    // URL.
                    if (null == value || value.Length == 0)
                        continue;

                    sb.Append (e.Key as string);
                    sb.Append ('=');
                    sb.Append (e.Value as string);
                    sb.Append ('&');
                }
                while (e.MoveNext());
            }

            // When every value was empty, nothing was appended and the query stays empty.
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1); // remove last '&' character

            return sb.ToString();
        }

        internal string LoginUserName
        {
            get
            {
                return m_loginUserName;
            }
            set
            {
                m_loginUserName = value;
            }
        }

        internal string LoginPassword
        {
            get
            {
                return m_loginPassword;
            }
            set
            {
                m_loginPassword = value;
            }
        }

        internal UrlHandler (Uri uri)
        {
            // Only scheme, host, port and path are carried over, so any user info or fragment in
            // the given Uri is left out of the built URL.
            m_uri = new UriBuilder (uri.Scheme, uri.Host, uri.Port, uri.AbsolutePath);
            initializeParams (uri.Query);
        }

        /// <summary>
        /// A null or empty name is ignored without error. A null or empty value keeps the key in
        /// the table but leaves it out of the generated URL.
        /// </summary>
        internal void SetParam (string name, string param)
        {
            if (name != null && !name.Equals(String.Empty))
                m_queryParameters[name] = param;
        }

        internal void RemoveParam(string name)
        {
            SetParam(name, String.Empty);
        }

        internal string GetParam(string name)
        {
            if (name == null)
                return null;

            // A name that is not in the table gives null.
            return m_queryParameters[name] as string;
        }

        internal Uri Uri
        {
            get 
            {
                // Builds a new Uri on every read from the current parameters, through ToString.
                return new Uri (ToString());
            }
        }

        public override string ToString ()
        {
            // Writes the current table into the builder's query first, so every call reflects the
            // latest SetParam calls.
            string queryString = getQueryString();
            m_uri.Query = queryString;

            return m_uri.Uri.ToString();
        }
    }

    public abstract class WmsRequestBuilder : UrlHandler
    {
        /// <summary>
        /// Runs after UrlHandler has parsed the caller's query, so these values replace any
        /// VERSION, SERVICE or EXCEPTION that the caller's URL already had, whatever their case.
        /// </summary>
        void initializeParams(bool includeExceptionClause)
        {
            m_queryParameters["VERSION"] = "1.1.1";
            m_queryParameters["SERVICE"] = "WMS";
            if (includeExceptionClause)
                m_queryParameters["EXCEPTION"] = "application/vnd.ogc.se_xml";
        }

        internal WmsRequestBuilder(Uri uri, bool includeExceptionClause) : base(uri)
        {
            initializeParams(includeExceptionClause);
        }

        internal string Service
        {
            get 
            {
                return GetParam("SERVICE");
            }
            set 
            {
                SetParam("SERVICE", value);
            }
        }

        internal string Version
        {
            get 
            {
                return GetParam("VERSION");
            }
            set 
            {
                SetParam("VERSION", value);
            }
        }

        internal string Exceptions
        {
            get 
            {
                return GetParam("EXCEPTION");
            }
            set 
            {
                SetParam("EXCEPTION", value);
            }
        }

        internal string Request
        {
            get 
            {
                return GetParam("REQUEST");
            }
            set 
            {
                SetParam("REQUEST", value);
            }
        }

        /// <summary>
        /// Removes the four WMS control parameters after Utilities.NormalizedURL has run, so URLs
        /// that differ only in them give the same text. For example,
        /// ...?map=x&amp;REQUEST=GetMap&amp;VERSION=1.3.0 becomes ...?map=x.
        /// </summary>
        static string _getNormalizedURL(string url)
        {
            url = Bentley.WmsClient.Utilities.NormalizedURL(url);

            Bentley.WmsClient.UrlHandler uh = new Bentley.WmsClient.UrlHandler(new Uri(url));

            uh.RemoveParam("SERVICE");
            uh.RemoveParam("VERSION");
            uh.RemoveParam("EXCEPTION");
            uh.RemoveParam("REQUEST");

            return uh.ToString();
        }

        internal static string GetNormalizedURL(string url)
        {
            // Any exception, such as from a string that new Uri cannot parse, is swallowed and the
            // input comes back unchanged, so callers always get a string.
            try
            {
                return _getNormalizedURL(url);
            }
            catch(Exception)
            {
            }
            
            return url;
        }
    }

    public class CapabilitiesRequestBuilder : WmsRequestBuilder
    {
        void initializeParams()
        {
            m_queryParameters["REQUEST"] = "GetCapabilities";
        }

        internal CapabilitiesRequestBuilder(Uri uri, string loginUserName, string loginPassword, bool includeExceptionClause) : base(uri, includeExceptionClause)
        {
            // Runs after the base constructors, so REQUEST is set on top of the parsed query and
            // the WMS defaults.
            initializeParams();

            LoginUserName = loginUserName;
            LoginPassword = loginPassword;
        }
    }

    public class MapRequestBuilder : WmsRequestBuilder
    {
        void initializeParams()
        {
            m_queryParameters["REQUEST"] = "GetMap";
        }

        /// <summary>
        /// A GetMap request; 1.3 servers name the coordinate system CRS, older ones SRS.
        /// </summary>
        internal MapRequestBuilder(Uri uri, string version, string layers, string styles, string srs, string bbox, int width, int height, string format, bool transparent) : base(uri, false)
        {
            // Version is replaced only when one is given. With null, the 1.1.1 default stays and
            // the coordinate system goes under SRS, while "1.3.0" puts it under CRS. An empty
            // string for layers, styles, format or bbox leaves that parameter out of the URL,
            // because empty values are not written.
            initializeParams();

            if (null != version)
                Version = version;
            SetParam("LAYERS", layers);
            SetParam("STYLES", styles);
            SetParam((null != version && version.StartsWith("1.3")) ? "CRS" : "SRS", srs);
            SetParam("BBOX", bbox);
            SetParam("WIDTH", width.ToString());
            SetParam("HEIGHT", height.ToString());
            SetParam("FORMAT", format);
            SetParam("TRANSPARENT", transparent ? "TRUE" : "FALSE");
        }
    }

    public class RetrieverStateException : Exception
    {
        public RetrieverStateException(string msg)
            : base(msg)
        {
        }
    }

    public class RetrieverArgs : EventArgs
    {
        protected Retriever m_retriever;
        protected string    m_message;

        internal RetrieverArgs(Retriever retriever) 
        {
            m_retriever = retriever;
            m_message = string.Empty;
        }

        /// <summary>
        /// Leaves both fields null; every public path goes through the constructor that takes a
        /// Retriever.
        /// </summary>
        RetrieverArgs()
        { 
        }

        internal Retriever Retriever
        {
            get
            {
                return m_retriever;
            }
        }

        internal string Message
        {
            get {return m_message;}
            set {m_message = value;}
        }
    }

    public class RetrieverUserArgs : RetrieverArgs
    {
        protected string m_contentType;
        protected int m_contentLength;

        internal RetrieverUserArgs(Retriever retriever) : base (retriever)
        {
            // ContentType and ContentLength have no setters here, so they keep these defaults
            // unless a derived class assigns the protected fields.
            m_contentLength = 0;
            m_contentType = String.Empty;
        }

        internal string ContentType
        {
            get {return m_contentType;}
        }

        internal int ContentLength
        {
            get {return m_contentLength;}
        }
    }

    public class RetrieverDoneArgs : RetrieverUserArgs
    {
        protected CompletionReason m_reason;
        protected  System.Net.WebExceptionStatus    m_webException;
        protected  System.Net.HttpStatusCode        m_httpStatusCode;
        internal string m_destinationFile;

        internal RetrieverDoneArgs(Retriever retriever) : base (retriever)
        {
            // Reason starts as Completed. The web exception status and HTTP status code start at
            // their enum zero values, and DestinationFile stays null until m_destinationFile is
            // assigned.
            m_reason = CompletionReason.Completed;
        }

        internal CompletionReason Reason
        {
            get{return m_reason;}
            set{m_reason = value;}
        }

        internal string DestinationFile
        {
            get {return m_destinationFile;}
        }
    }

    public class CapabilitiesRetriever : Retriever
    {
        public CapabilitiesRetriever()
            : base()
        {
        }

    }   
}
