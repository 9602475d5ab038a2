/*
 * Moves a ServerSet's server list between files: an XML file of servers, or a plain text file with
 * one URL per line. LoadServerList walks WmsServers/Server elements, reads a Favorite attribute
 * and GetCapabilitiesUrl text, and applies the flag to the server that set.GetServer returns for
 * that URL. ReadUrlsFromTextFile marks every nonblank line's server as a favorite. SaveServerSet
 * writes the same XML shape that LoadServerList reads, so a saved file loads back. A full load and
 * a save both clear the set's Changed flag.
 */
using System;
using System.IO;
using System.Xml;

namespace Bentley.WmsClient
{
    internal class ServerUtilities
    {
        internal static void LoadServerList(ServerSet set, String serversSpecifier, bool merge)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external resources such as a referenced
            // DTD.
            doc.XmlResolver = null;
            doc.Load(serversSpecifier); // throws XmlException or FileNotFoundException

            // Only a full load makes this file the set's path; a merge keeps the existing path.
            if (!merge)
                set.Path = serversSpecifier;

            // Only top-level nodes are scanned, and names are compared upper-cased, so
            // "wmsservers" matches as well as "WmsServers".
            for (XmlNode node = doc.FirstChild; null != node; node = node.NextSibling)
            {
                if (node.Name.ToUpper().Equals("WMSSERVERS"))
                {
                    for (XmlNode serverNode = node.FirstChild; null != serverNode; serverNode = serverNode.NextSibling)
                    {
                        if (serverNode.Name.ToUpper().Equals("SERVER"))
                        {
                            bool favorite = false;
                            String getCapUrl = null;

                            foreach (XmlNode attribute in serverNode.Attributes)
                            {
                                String attributeName = attribute.Name.ToUpper();
                                // The value is upper-cased too, so "True" and "TRUE" both count;
                                // any other value, or no attribute at all, leaves favorite false.
                                String attributeValue = attribute.Value.ToUpper();

                                if (attributeName.Equals("FAVORITE"))
                                    favorite = (attributeValue.Equals("TRUE"));
                            }

                            for (XmlNode childNode = serverNode.FirstChild; null != childNode; childNode = childNode.NextSibling)
                            {
                                String thisName = childNode.Name.ToUpper();

                                if (thisName.Equals("GETCAPABILITIESURL"))
                                {
                                    // If the element holds several non-null text nodes, the last
                                    // one is kept.
                                    for (XmlNode textNode = childNode.FirstChild; null != textNode; textNode = textNode.NextSibling)
                                    {
                                        if (!textNode.Name.Equals("#text") || null == textNode.Value)
                                            continue;
                                        getCapUrl = textNode.Value.ToString();
                                    }
                                }
                                else if (thisName.Equals("TITLE"))
                                {
                                    for (XmlNode textNode = childNode.FirstChild; null != textNode; textNode = textNode.NextSibling)
                                    {
                                        if (!textNode.Name.Equals("#text") || null == textNode.Value)
                                            continue;
                                        String title = textNode.Value.ToString();
                                    }
                                }
                            }
                                                    
                            // A Server element with no GetCapabilitiesUrl text adds nothing to the
                            // set.
                            if (null != getCapUrl)
                                set.GetServer(getCapUrl, null).Favorite = favorite;
                        }
                    }
                }
            }

            // After a fresh load the contents match the file, so nothing counts as unsaved; a
            // merge leaves Changed as it is.
            if (!merge)
                set.Changed = false;
        }

        internal static void ReadUrlsFromTextFile(ServerSet set, String serversSpecifier)
        {
            String line;
            // File.OpenText throws if the file cannot be opened, and the using block closes the
            // reader on every exit.
            using (StreamReader sr = File.OpenText(serversSpecifier))
            {
                while (null != (line = sr.ReadLine()))
                {
                    // Trimming means lines holding only whitespace are skipped, and URLs are
                    // stored without surrounding spaces.
                    line = line.Trim();
                    if (line.Length != 0)
                        set.GetServer(line,null).Favorite = true;
                }
            }

        }

        internal static void SaveServerSet(ServerSet set, String serversSpecifier)
        {
            Server[] servers = set.GetAllServersArray(true);

            XmlDocument doc = new XmlDocument();

            // The DOCTYPE names WmsServers with no public or system id, matching the root element
            // appended next.
            XmlDocumentType type = doc.CreateDocumentType("WmsServers", null, null, null);
            doc.AppendChild(type);
            XmlElement rootElement = doc.CreateElement("WmsServers");
            doc.AppendChild(rootElement);

            for (int i = 0; i < servers.Length; i++)
            {
                Server server = servers[i];
                XmlElement nextElement = doc.CreateElement("Server");
                rootElement.AppendChild(nextElement);

                // The attribute is written only when true; the loader reads a missing attribute as
                // false, so the flag survives a round trip.
                if (server.Favorite)
                {
                    XmlAttribute attr = doc.CreateAttribute("Favorite");
                    attr.Value = "true";
                    nextElement.SetAttributeNode(attr);
                }

                XmlElement getCapUrlElement = doc.CreateElement("GetCapabilitiesUrl");
                nextElement.AppendChild(getCapUrlElement);
                XmlText getCapUrlText = doc.CreateTextNode(server.GetCapabilitiesRequestURL);
                getCapUrlElement.AppendChild(getCapUrlText);
            }

            doc.Save(serversSpecifier);
            // Changed is cleared only after Save returns; if Save throws, the set still counts as
            // unsaved.
            set.Changed = false;
        }
    }
}
