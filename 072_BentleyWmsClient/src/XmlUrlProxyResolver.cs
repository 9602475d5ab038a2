using System;
using System.IO;
using System.Net;
using System.Xml;

using Bentley.MicroStation;
using Bentley.MicroStation.Controls;
using Bentley.MicroStation.Interfaces;
using Bentley.MicroStation.Interfaces.MstnBaseInterop;
using Bentley.MicroStation.Interfaces.MstnPlatformTypesInterop;

namespace Bentley.WmsClient
{
    partial class XmlUrlProxyResolver : XmlUrlResolver
    {
        internal XmlUrlProxyResolver()
        {
        }

        public override Object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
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
