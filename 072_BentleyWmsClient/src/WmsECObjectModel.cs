using System;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.WmsClient
{
    /// <summary>
    /// The EC schema of the web map client: a server as its dialogs show it.
    /// </summary>
    public class WmsECObjectModel
    {
        private static readonly string[] s_serverProperties = { "Title", "Abstract", "GetCapabilitiesUrl", "GetMapUrl", "Version", "Status", "CoordinateSystems", "Formats", "Layers" };

        private ECSchema m_schema;

        internal ECSchema Schema
        {
            get
            {
                if (null == m_schema)
                {
                    m_schema = new ECSchema("WmsClient", 1, 0, "wms");
                    ECClass serverClass = new ECClass("WmsServer");
                    foreach (string name in s_serverProperties)
                        serverClass.Add(new ECProperty(name, ECObjects.ECObjects.StringType));
                    m_schema.AddClass(serverClass);
                }
                return m_schema;
            }
        }

        /// <summary>
        /// The server's description as far as it is known: its capabilities once they are read.
        /// </summary>
        internal IECInstance CreateServerInstance(Server server)
        {
            IECInstance instance = Schema.GetClass("WmsServer").CreateInstance();
            instance["Title"].StringValue = server.Title;
            instance["GetCapabilitiesUrl"].StringValue = server.GetCapabilitiesRequestURL;
            instance["Status"].StringValue = (0 != server.ExceptionMessage.Length) ? server.ServerStatus + ": " + server.ExceptionMessage : server.ServerStatus;
            Capabilities capabilities = server.Capabilities;
            if (null != capabilities)
            {
                instance["Abstract"].StringValue = capabilities.ServiceAbstract;
                instance["GetMapUrl"].StringValue = server.GetMapRequestURL;
                instance["Version"].StringValue = capabilities.Version;
                string[] srsNames = new string[server.GetSrsArray().Length];
                for (int i = 0; i < srsNames.Length; ++i)
                    srsNames[i] = server.GetSrsString(i);
                instance["CoordinateSystems"].StringValue = Utilities.GetCommaSeparatedString(srsNames);
                instance["Formats"].StringValue = Utilities.GetCommaSeparatedString(server.GetFormatsArray().ToArray(typeof(string)) as string[]);
                Layer[] layers = server.GetAllNamedLayers();
                string[] layerNames = new string[layers.Length];
                for (int i = 0; i < layers.Length; ++i)
                    layerNames[i] = layers[i].Name;
                instance["Layers"].StringValue = Utilities.GetCommaSeparatedString(layerNames);
            }
            return instance;
        }
    }
}
