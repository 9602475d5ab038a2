using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WmsClient.Tests
{
    /// <summary>A web map server on 127.0.0.1: capabilities at /wms (WMS 1.1.1) and /wms13 (1.3.0), a PNG for GetMap.</summary>
    internal sealed class TestMapServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener ();
        public readonly List<string> Requests = new List<string> ();
        public readonly string BaseUrl;

        private const string Layers =
            "<Layer><Title>Base</Title><SRS>EPSG:4326 EPSG:3857</SRS><SRS>EPSG:999999</SRS>" +
            "<LatLonBoundingBox minx=\"-10\" miny=\"40\" maxx=\"10\" maxy=\"60\"/>" +
            "<Layer><Name>roads</Name><Title>Roads</Title><Abstract>Main roads</Abstract></Layer>" +
            "<Layer><Name>rivers</Name><Title>Rivers</Title><Style><Name>blue</Name><Title>Blue water</Title></Style>" +
            "<LatLonBoundingBox minx=\"0\" miny=\"45\" maxx=\"5\" maxy=\"50\"/></Layer></Layer>";

        public TestMapServer ()
        {
            TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
            probe.Start ();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop ();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add (BaseUrl);
            m_listener.Start ();
            new Thread (Serve) { IsBackground = true }.Start ();
        }

        private static string Capabilities (string url, bool v13)
        {
            string resource = "<DCPType><HTTP><Get><OnlineResource xmlns:xlink=\"http://www.w3.org/1999/xlink\" xlink:href=\"" + url + "?\"/></Get></HTTP></DCPType>";
            string body = "<Service><Name>WMS</Name><Title>" + (v13 ? "Second" : "Test") + " Map Server</Title><Abstract>Maps for tests</Abstract></Service>" +
                          "<Capability><Request><GetCapabilities><Format>application/vnd.ogc.wms_xml</Format>" + resource + "</GetCapabilities>" +
                          "<GetMap><Format>image/png</Format><Format>image/tiff</Format><Format>image/jpeg</Format>" + resource + "</GetMap></Request>" +
                          (v13 ? Layers.Replace ("SRS>", "CRS>") : Layers) + "</Capability>";
            return v13 ? "<?xml version=\"1.0\"?><WMS_Capabilities version=\"1.3.0\" xmlns=\"http://www.opengis.net/wms\">" + body + "</WMS_Capabilities>"
                       : "<?xml version=\"1.0\"?><!DOCTYPE WMT_MS_Capabilities SYSTEM \"http://127.0.0.2/no.dtd\"><WMT_MS_Capabilities version=\"1.1.1\">" + body + "</WMT_MS_Capabilities>";
        }

        private void Serve ()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext ();
                }
                catch (Exception)
                {
                    return;
                }
                string url = context.Request.Url.ToString ();
                lock (Requests)
                    Requests.Add (url);
                byte[] answer;
                if (url.Contains ("REQUEST=GetMap"))
                {
                    using (Bitmap bitmap = new Bitmap (8, 8))
                    using (MemoryStream stream = new MemoryStream ())
                    {
                        bitmap.Save (stream, ImageFormat.Png);
                        answer = stream.ToArray ();
                    }
                    context.Response.ContentType = "image/png";
                }
                else
                {
                    answer = Encoding.UTF8.GetBytes (Capabilities (BaseUrl + context.Request.Url.AbsolutePath.Trim ('/'), context.Request.Url.AbsolutePath.EndsWith ("13")));
                    context.Response.ContentType = "application/vnd.ogc.wms_xml";
                }
                context.Response.OutputStream.Write (answer, 0, answer.Length);
                context.Response.Close ();
            }
        }

        public void Dispose ()
        {
            m_listener.Close ();
        }
    }
}
