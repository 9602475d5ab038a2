/*
 * Fetches one preview image at a time over HTTP without blocking the caller, and reports the
 * outcome on the owner control's thread. StartRefresh kills any running request and begins an
 * asynchronous one. RequestFinished stores either the image or, for an XML reply, the parsed
 * document as a server error, and records web and authentication failures in flags. The owner is
 * told through RequestFinishedEvent and then reads CurrentImage, CurrentSE and the error
 * properties. m_currentRequest is shared by both paths and decides which callbacks still count.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace Bentley.WmsClient
   {
   internal class PreviewProvider : IDisposable
      {
      private string m_imageURL;
      private HttpWebRequest m_currentRequest;
      private Image m_currentImage;
      private LoginManager.Login m_currentLogin;
      private bool m_haveStructuredError;
      private bool m_haveWebException;
      private XmlDocument m_xmlDoc;
      private Control m_owner;

      /// <summary>
      /// Raised on the owner's thread after a request that is still current has finished without
      /// being cancelled.
      /// </summary>
      internal EventHandler RequestFinishedEvent;

      internal bool HaveAuthenticationError { get; set; }

      internal bool HaveProxyAuthenticationError { get; set; }

      /// <summary>
      /// Clearing m_currentRequest makes RequestFinished ignore any late callback for this request.
      /// The abort ends the request with RequestCanceled, which is also dropped without raising the
      /// event.
      /// </summary>
      private void KillCurrentRequest()
         {
         HttpWebRequest request = m_currentRequest;

         if (null != request)
            {
            request.Abort();
            m_currentRequest = null;

            IDisposable disposableRequest = request as IDisposable;
            if (null != disposableRequest)
               disposableRequest.Dispose();

            m_currentImage = null;
            }
         }

      internal Image CurrentImage
         {
         get
            {
            return m_currentImage;
            }
         }

      internal LoginManager.Login CurrentLogin
         {
         get
            {
            return m_currentLogin;
            }
         }

      internal XmlDocument CurrentSE
         {
         get
            {
            return m_xmlDoc;
            }
         }

      internal bool RequestPending
         {
         get
            {
            return null != m_currentRequest;
            }
         }

      internal bool HaveServerError
         {
         get
            {
            return m_haveStructuredError;
            }
         }

      internal bool HaveError
         {
         get
            {
            return m_haveWebException || m_haveStructuredError;
            }
         }

      /// <summary>
      /// Runs on a thread-pool thread. A request replaced by StartRefresh, or cleared by
      /// KillCurrentRequest, no longer equals m_currentRequest, so its result is discarded.
      /// </summary>
      internal void RequestFinished(IAsyncResult result)
         {
         HttpWebRequest request = (HttpWebRequest)result.AsyncState;
         if (request != m_currentRequest)
            return;

         try
            {
            // Results and flags are reset first, so the properties describe only this response
            // even when it fails partway.
            m_xmlDoc = null;
            m_currentImage = null;
            m_haveStructuredError = false;
            m_haveWebException = false;
            HaveAuthenticationError = false;
            HaveProxyAuthenticationError = false;

            WebResponse response = request.EndGetResponse(result);
            Stream responseStream = response.GetResponseStream();

            // A content type containing "xml" in any case counts as a structured server error. For
            // example, "application/vnd.ogc.se_xml" takes this branch, while "image/png" goes to
            // Image.FromStream.
            if (response.ContentType.ToLower().IndexOf("xml") >= 0)
               {
               XmlDocument xmlDoc = new XmlDocument();
               xmlDoc.XmlResolver = null;
               string xmlString = Utilities.ReadStreamToEnd(responseStream);

               try
                  {
                  xmlDoc.LoadXml(xmlString);
                  }
               catch (WebException)
                  {
                  string strippedXml = Utilities.CopyXmlStringAndStripDoctype(xmlString);

                  if (null != strippedXml)
                     xmlDoc.LoadXml(strippedXml);
                  else
                     xmlDoc.LoadXml(xmlString);
                  }

               m_xmlDoc = xmlDoc;
               m_haveStructuredError = true;
               }
            else
               {
               m_currentImage = Image.FromStream(responseStream);
               }
            }
         catch (WebException e)
            {
            if (WebExceptionStatus.RequestCanceled == e.Status)
               return;

            // For an HTTP error status, 401 and 407 set the matching authentication flag. Every
            // web failure also sets m_haveWebException.
            if (WebExceptionStatus.ProtocolError == e.Status)
               {
               HttpWebResponse httpResponse = e.Response as HttpWebResponse;

               if (null != httpResponse)
                  {
                  if (HttpStatusCode.Unauthorized == httpResponse.StatusCode)
                     HaveAuthenticationError = true;
                  else if (HttpStatusCode.ProxyAuthenticationRequired == httpResponse.StatusCode)
                     HaveProxyAuthenticationError = true;
                  }
               }

            m_haveWebException = true;
            }
         catch (Exception)
            {
            m_haveWebException = true;
            }

         // If the owner cannot be invoked, for example because its handle is gone, the failure is
         // recorded as a web error instead of escaping on the callback thread.
         try
            {
            // The sender and arguments the .NET runtime passes an EventHandler invoked without any; Mono passes none.
            m_owner.Invoke(RequestFinishedEvent, new object[] { this, EventArgs.Empty });
            }
         catch (Exception)
            {
            m_haveWebException = true;
            }
         }

      /// <summary>
      /// imageURL must not be null. A request starts only when force is set or the URL differs from
      /// the last one. For example, the same URL with force false keeps the current request and
      /// image. Any failure while creating or starting the request is swallowed, and no event is
      /// raised for it.
      /// </summary>
      internal void StartRefresh(string imageURL, LoginManager.Login login, bool force)
         {
         if (force || !imageURL.Equals(m_imageURL))
            {
            KillCurrentRequest();
            m_imageURL = imageURL;

            try
               {
               m_currentRequest = WebRequest.Create(m_imageURL) as HttpWebRequest;
               m_currentLogin = login;

               if (null != login)
                  m_currentRequest.Credentials = new NetworkCredential(login.UserName, login.Password);

               Retriever.AddProxyInfoToRequest(m_currentRequest);
               m_currentRequest.BeginGetResponse(new AsyncCallback(RequestFinished), m_currentRequest);
               }
            catch (Exception)
               {
               }
            }
         }

      internal void CancelCurrentRequest()
         {
         KillCurrentRequest();
         }

      internal PreviewProvider(Control owner)
         {
         m_owner = owner;
         }

      protected virtual void Dispose(bool disposing)
         {
         if (disposing)
            KillCurrentRequest();
         }

      public void Dispose()
         {
         Dispose(true);
         GC.SuppressFinalize(this);
         }
      }
   }
