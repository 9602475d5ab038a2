// Stand-in for the FrontPage RPC client library: posts the two RPC methods the callers use ("url to web url" and
// "getDocsMetaInfo") over HTTP and reads the server's HTML packet. A web error (e.g. 401) is thrown as
// FrontPageRPCException over the WebException; an error packet (status=...) as FrontPageRPCException alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Bentley.FrontPageRPC
{
    public class FrontPageRPC
    {
        private const string Version = "6.0.2.5523";

        public ICredentials Credentials { get; set; }

        public WebUrls UrlToWebUrl (string documentUrl)
        {
            Uri uri = new Uri (documentUrl);
            string server = uri.GetLeftPart (UriPartial.Authority);
            string packet = Post (server + "/_vti_bin/shtml.dll/_vti_rpc",
                "method=" + HttpUtility.UrlEncode ("url to web url:" + Version) + "&url=" + HttpUtility.UrlEncode (uri.AbsolutePath) + "&flags=0");
            string web = Value (packet, "webUrl");
            string file = Value (packet, "fileUrl");
            if (web == null || file == null)
                throw new FrontPageRPCException ("No web for " + documentUrl, 0, null);
            return new WebUrls (server + web.TrimEnd ('/'), file);
        }

        public Dictionary<string, DocumentProperty> GetDocumentMetaInfo (string siteUrl, string fileUrl)
        {
            string packet = Post (siteUrl + "/_vti_bin/_vti_aut/author.dll",
                "method=" + HttpUtility.UrlEncode ("getDocsMetaInfo:" + Version) + "&url_list=" + HttpUtility.UrlEncode ("[" + fileUrl + "]") + "&listHiddenDocs=false&listLinkInfo=false");
            Dictionary<string, DocumentProperty> properties = new Dictionary<string, DocumentProperty> ();
            int start = packet.IndexOf ("meta_info=", StringComparison.Ordinal);
            if (start < 0)
                return properties;
            MatchCollection items = Regex.Matches (packet.Substring (start), "<li>([^<\\n]*)");
            for (int i = 0; i + 1 < items.Count; i += 2)
            {
                string name = HttpUtility.HtmlDecode (items[i].Groups[1].Value.Trim ());
                string typed = HttpUtility.HtmlDecode (items[i + 1].Groups[1].Value.Trim ());
                int bar = typed.IndexOf ('|');
                string type = bar < 0 ? "" : typed.Substring (0, bar);
                properties[name] = new DocumentProperty (name, type, bar < 0 ? typed : typed.Substring (bar + 1));
            }
            return properties;
        }

        private string Post (string url, string body)
        {
            string packet;
            try
            {
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create (url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Headers.Add ("X-Vermeer-Content-Type", "application/x-www-form-urlencoded");
                request.Credentials = Credentials;
                byte[] bytes = Encoding.UTF8.GetBytes (body);
                using (Stream stream = request.GetRequestStream ())
                    stream.Write (bytes, 0, bytes.Length);
                using (WebResponse response = request.GetResponse ())
                using (StreamReader reader = new StreamReader (response.GetResponseStream ()))
                    packet = reader.ReadToEnd ();
            }
            catch (WebException e)
            {
                throw new FrontPageRPCException (e.Message, 0, e);
            }
            string status = Value (packet, "status");
            if (status != null && status != "0")
                throw new FrontPageRPCException (Value (packet, "msg") ?? packet, int.Parse (status), null);
            return packet;
        }

        private static string Value (string packet, string name)
        {
            Match match = Regex.Match (packet, "<(?:p|li)>" + name + "=([^<\\n]*)");
            return match.Success ? HttpUtility.HtmlDecode (match.Groups[1].Value.Trim ()) : null;
        }
    }
}
