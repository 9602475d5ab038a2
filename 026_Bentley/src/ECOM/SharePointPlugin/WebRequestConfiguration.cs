/*
 * Holds one HTTP timeout for SharePoint requests, read once from the SPHttpTimeout environment
 * variable or, if that is unset or blank, from the app setting of the same name. Both
 * ApplySettings overloads put the same connection group, credentials, connection sharing and
 * pre-authentication onto either a plain web request or a SOAP client proxy. They set the timeout
 * only when one was configured.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Bentley.FrontPageRPC;
using Bentley.Logging;
using Bentley.ECOM.SharePointPlugin;
using System.Xml.Serialization;

namespace Bentley.ECOM.SharePointPlugin
{
    class WebRequestConfiguration
    {
        /// <summary>
        /// Timeout in milliseconds, where -1 means none was configured and each request keeps its
        /// own default.
        /// </summary>
        private static int s_timeout = -1;

        static WebRequestConfiguration()
        {
            // check for env variable or appSetting item and parse timeout int
            string timeoutStr = Environment.GetEnvironmentVariable("SPHttpTimeout");
            if (null == timeoutStr || 0 == timeoutStr.Trim().Length)
            {
                timeoutStr = System.Configuration.ConfigurationManager.AppSettings["SPHttpTimeout"];
            }
            if (null != timeoutStr)
            {
                timeoutStr = timeoutStr.Trim();
                try
                {
                    //convert from sec to milliSec
                    s_timeout = int.Parse(timeoutStr) * 1000;
                }
                catch (Exception) { }
            }
        }

        public static void ApplySettings(HttpWebRequest request, string connectionGroupName, ICredentials credentials)
        {
            if (null == request)
            {
                throw new ArgumentNullException("request");
            }
            request.ConnectionGroupName = connectionGroupName;
            request.Credentials = credentials;
            // This lets requests in the same connection group reuse an authenticated connection,
            // and pre-authentication sends the credentials up front.
            request.UnsafeAuthenticatedConnectionSharing = true;

            request.PreAuthenticate = true;

            if (s_timeout > -1)
            {
                request.Timeout = s_timeout;
            }
        }

        public static void ApplySettings(System.Web.Services.Protocols.SoapHttpClientProtocol request, string connectionGroupName, ICredentials credentials)
        {
            if (null == request)
            {
                throw new ArgumentNullException("request");
            }
            request.ConnectionGroupName = connectionGroupName;
            request.Credentials = credentials;
            request.UnsafeAuthenticatedConnectionSharing = true;

            request.PreAuthenticate = true;

            if (s_timeout > -1)
            {
                request.Timeout = s_timeout;
            }
        }
    }
}
