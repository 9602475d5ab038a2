/*
 * Resolves external XML resources such as DTDs and schemas. It prefers a file of the same name
 * next to the assembly and otherwise fetches the URI, adding the client's proxy settings when the
 * request is HTTP.
 */
using System;
using System.IO;
using System.Net;
using System.Xml;


namespace Bentley.WmsClient
{
    partial class XmlUrlProxyResolver : XmlUrlResolver
    {
        internal XmlUrlProxyResolver()
        {
        }

        /// <summary>
        /// A copy of the DTD or schema shipped beside the add-in under the same file name; null when there is none.
        /// </summary>
        private static string GetLocalDTD(Uri absoluteUri)
        {
            string name = Path.GetFileName(absoluteUri.AbsolutePath);
            // A URI path ending in '/' has no file name, so no local file is tried.
            if (0 == name.Length)
                return null;
            string local = Path.Combine(Path.GetDirectoryName(typeof(XmlUrlProxyResolver).Assembly.Location), name);
            return File.Exists(local) ? local : null;
        }

        public override Object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // role and ofObjectToReturn are ignored, and the result is always a Stream: either the
            // local file or the response body.
            string localDTD = GetLocalDTD(absoluteUri);
            if (localDTD != null)
                return File.OpenRead(localDTD);

            WebRequest request = WebRequest.Create(absoluteUri);
            HttpWebRequest httpWebRequest = request as HttpWebRequest;
            if (null != httpWebRequest)
            {
                Retriever.AddProxyInfoToRequest(httpWebRequest);
            }
            return request.GetResponse().GetResponseStream();
        }
    }
}
