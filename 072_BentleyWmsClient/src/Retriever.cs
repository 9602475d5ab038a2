using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Bentley.WmsClient
{
    /// <summary>
    /// Fetches the URL its request builds into the destination file on a worker thread, then raises m_done on that
    /// thread with the reason it ended. A cancelled retrieval raises nothing.
    /// </summary>
    public class Retriever
    {
        /// <summary>
        /// The proxy settings, asked for once for all requests.
        /// </summary>
        private static ProxyInfo s_proxyInfo;
        private static bool s_proxyInfoAsked;

        private WmsRequestBuilder m_request;
        private string m_destination;
        private RetrieverState m_state;
        private WebRequest m_webRequest;
        private bool m_cancelled;

        internal RetrieverDoneEventHandler m_done;

        public Retriever()
        {
            m_state = RetrieverState.NotReady;
        }

        /// <summary>
        /// The retriever is ready once it has both a request and a destination.
        /// </summary>
        private void UpdateState()
        {
            if (RetrieverState.NotReady == m_state || RetrieverState.Ready == m_state)
                m_state = (null != m_request && null != m_destination) ? RetrieverState.Ready : RetrieverState.NotReady;
        }

        internal WmsRequestBuilder Request
        {
            get { return m_request; }
            set { m_request = value; UpdateState(); }
        }

        internal string Destination
        {
            get { return m_destination; }
            set { m_destination = value; UpdateState(); }
        }

        internal RetrieverState State
        {
            get { return m_state; }
        }

        internal static Uri StringToUri(string url)
        {
            return new Uri(Utilities.NormalizedURL(url));
        }

        /// <summary>
        /// Sends the request through the proxy the settings give, with its credentials; without settings the
        /// request keeps the default proxy.
        /// </summary>
        internal static void AddProxyInfoToRequest(HttpWebRequest request)
        {
            if (!s_proxyInfoAsked)
            {
                s_proxyInfoAsked = true;
                s_proxyInfo = ProxyInfo.GetPI();
            }
            ProxyInfo pi = s_proxyInfo;
            if (null == pi)
                return;

            IWebProxy proxy = (null != pi.Proxy) ? new WebProxy(pi.Proxy) : WebRequest.DefaultWebProxy;
            if (null != proxy && pi.NeedsAuthentication)
                proxy.Credentials = new NetworkCredential(pi.UserName, pi.Password, (null != pi.Domain) ? pi.Domain : string.Empty);
            request.Proxy = proxy;
        }

        /// <summary>
        /// Starts the retrieval; throws RetrieverStateException unless the retriever is ready.
        /// </summary>
        internal void Start()
        {
            if (RetrieverState.Ready != m_state)
                throw new RetrieverStateException(WmsClientLocalization.GetLocalizedString("RetrieverNotReady"));

            m_state = RetrieverState.Retrieving;
            m_webRequest = WebRequest.Create(m_request.Uri);
            if (null != m_request.LoginUserName)
                m_webRequest.Credentials = new NetworkCredential(m_request.LoginUserName, m_request.LoginPassword);
            HttpWebRequest httpRequest = m_webRequest as HttpWebRequest;
            if (null != httpRequest)
                AddProxyInfoToRequest(httpRequest);
            ThreadPool.QueueUserWorkItem(new WaitCallback(Retrieve));
        }

        private void Retrieve(object state)
        {
            RetrieverDoneArgs ea = new RetrieverDoneArgs(this);
            ea.m_destinationFile = m_destination;
            try
            {
                using (WebResponse response = m_webRequest.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    Utilities.CopyStreamToFile(stream, m_destination);
                }
            }
            catch (WebException e)
            {
                ea.Reason = (WebExceptionStatus.Timeout == e.Status) ? CompletionReason.TimedOut : CompletionReason.Error;
                ea.Message = e.Message;
            }
            catch (Exception e)
            {
                ea.Reason = CompletionReason.Error;
                ea.Message = e.Message;
            }

            m_state = RetrieverState.Done;
            RetrieverDoneEventHandler done = m_done;
            if (!m_cancelled && null != done)
                done(this, ea);
        }

        internal void Cancel()
        {
            m_cancelled = true;
            WebRequest request = m_webRequest;
            if (null != request)
                request.Abort();
        }
    }
}
