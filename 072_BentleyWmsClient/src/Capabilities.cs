using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

using msclr;

namespace Bentley.WmsClient
{
    /// <summary>
    /// A server's capabilities document, WMT_MS_Capabilities (WMS 1.1) or WMS_Capabilities (1.3): the service
    /// description, the URLs of its requests, its map formats and the tree of its layers. A ServiceExceptionReport
    /// or any other document throws.
    /// </summary>
    public class Capabilities
    {
        private Server m_server;
        private string m_version;
        private string m_serviceTitle;
        private string m_serviceAbstract;
        private string m_serviceMaxWidth;
        private string m_serviceMaxHeight;
        private string m_getCapabilitiesURL;
        private string m_getMapURL;
        private string[] m_formats;
        private Layer[] m_layers;

        internal Capabilities(string xmlFile, Server server)
        {
            m_server = server;
            XmlReaderSettings settings = new XmlReaderSettings();
            // The DTD a 1.1 document names is neither fetched nor needed.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(xmlFile, settings))
            using (XmlDocumentHandle document = new XmlDocumentHandle(new XPathDocument(reader)))
            {
                XPathNavigator top = document.GetDocument().CreateNavigator();
                top.MoveToFirstChild();
                while (XPathNodeType.Element != top.NodeType && top.MoveToNext())
                {
                }
                if (top.LocalName.Equals("ServiceExceptionReport"))
                    throw new Exception(top.Value.Trim());
                if (!top.LocalName.Equals("WMT_MS_Capabilities") && !top.LocalName.Equals("WMS_Capabilities"))
                    throw new Exception(WmsClientLocalization.GetLocalizedString("ResponseInIncorrectFormat"));

                m_version = top.GetAttribute("version", string.Empty);
                XPathNavigator service = Child(top, "Service");
                if (null != service)
                {
                    m_serviceTitle = ChildText(service, "Title");
                    m_serviceAbstract = ChildText(service, "Abstract");
                    m_serviceMaxWidth = ChildText(service, "MaxWidth");
                    m_serviceMaxHeight = ChildText(service, "MaxHeight");
                }
                XPathNavigator capability = Child(top, "Capability");
                if (null == capability)
                    throw new Exception(WmsClientLocalization.GetLocalizedString("ResponseInIncorrectFormat"));
                XPathNavigator request = Child(capability, "Request");
                XPathNavigator getMap = (null != request) ? Child(request, "GetMap") : null;
                m_getCapabilitiesURL = OnlineResource((null != request) ? Child(request, "GetCapabilities") : null);
                m_getMapURL = OnlineResource(getMap);

                ArrayList formats = new ArrayList();
                if (null != getMap)
                    foreach (XPathNavigator format in Children(getMap, "Format"))
                        formats.Add(format.Value.Trim());
                m_formats = formats.ToArray(typeof(string)) as string[];

                ArrayList layers = new ArrayList();
                foreach (XPathNavigator layer in Children(capability, "Layer"))
                    layers.Add(new Layer(layer, null));
                m_layers = layers.ToArray(typeof(Layer)) as Layer[];
            }
        }

        /// <summary>
        /// The href of a request's DCPType/HTTP/Get/OnlineResource; null when the request gives none.
        /// </summary>
        private static string OnlineResource(XPathNavigator request)
        {
            string[] path = { "DCPType", "HTTP", "Get", "OnlineResource" };
            foreach (string name in path)
            {
                if (null == request)
                    return null;
                request = Child(request, name);
            }
            if (null == request)
                return null;
            string href = request.GetAttribute("href", "http://www.w3.org/1999/xlink");
            return (0 == href.Length) ? null : href;
        }

        /// <summary>
        /// The child elements of the node whose local name is one of the names, whatever their namespace (1.3
        /// documents use the WMS namespace, 1.1 documents none).
        /// </summary>
        internal static ArrayList Children(XPathNavigator node, params string[] names)
        {
            ArrayList children = new ArrayList();
            XPathNodeIterator iterator = node.SelectChildren(XPathNodeType.Element);
            while (iterator.MoveNext())
            {
                if (0 <= Array.IndexOf(names, iterator.Current.LocalName))
                    children.Add(iterator.Current.Clone());
            }
            return children;
        }

        internal static XPathNavigator Child(XPathNavigator node, string name)
        {
            ArrayList children = Children(node, name);
            return (0 == children.Count) ? null : children[0] as XPathNavigator;
        }

        /// <summary>
        /// The trimmed text of the first child element of that name; null when there is none.
        /// </summary>
        internal static string ChildText(XPathNavigator node, string name)
        {
            XPathNavigator child = Child(node, name);
            return (null == child) ? null : child.Value.Trim();
        }

        /// <summary>
        /// The coordinate system names of all layers, each once, in the order first met: those of the layers' SRS
        /// or CRS elements, those their bounding boxes name, or both. With supportedOnly, a name the coordinate
        /// system library does not know is left out and tracked for the server.
        /// </summary>
        internal string[] GetAllSRSStrings(bool fromLayers, bool fromBoundingBoxes, bool supportedOnly)
        {
            ArrayList found = new ArrayList();
            foreach (Layer layer in m_layers)
                layer.CollectSRS(found, fromLayers, fromBoundingBoxes);

            ArrayList names = new ArrayList();
            foreach (DictionaryEntry entry in found)
            {
                string name = entry.Key as string;
                if (names.Contains(name))
                    continue;
                if (supportedOnly && !BaseGCSWrapper.GetGCSWrapper(name.ToUpper()).IsValid)
                {
                    SrsTrackedErrors.AddUnsupportedSrs(name, GetCapabilitiesRequestURL, (bool)entry.Value);
                    ServerTrackedErrors.AddUnsupportedSrs(name, GetCapabilitiesRequestURL);
                    continue;
                }
                names.Add(name);
            }
            return names.ToArray(typeof(string)) as string[];
        }

        internal string[] GetAllFormatStrings()
        {
            return m_formats;
        }

        internal string Version
        {
            get { return m_version; }
        }

        internal string ServiceTitle
        {
            get { return m_serviceTitle; }
        }

        internal string ServiceAbstract
        {
            get { return m_serviceAbstract; }
        }

        internal string ServiceMaxWidth
        {
            get { return m_serviceMaxWidth; }
        }

        internal string ServiceMaxHeight
        {
            get { return m_serviceMaxHeight; }
        }

        /// <summary>
        /// The GetCapabilities URL the document gives; the one the server was asked at when it gives none.
        /// </summary>
        internal string GetCapabilitiesRequestURL
        {
            get { return (null != m_getCapabilitiesURL) ? m_getCapabilitiesURL : m_server.GetCapabilitiesRequestURL; }
        }

        /// <summary>
        /// The GetMap URL the document gives; the GetCapabilities URL when it gives none.
        /// </summary>
        internal string GetMapRequestURL
        {
            get { return (null != m_getMapURL) ? m_getMapURL : GetCapabilitiesRequestURL; }
        }

        internal Layer[] Layers
        {
            get { return m_layers; }
        }
    }
}
