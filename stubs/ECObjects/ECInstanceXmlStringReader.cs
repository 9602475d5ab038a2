// Stand-in for the EC object framework: reads one instance from EC instance XML text; the schema is the one the
// element's namespace names ("Name.MM.mm"), from the schema context (schemas) when given, else from the locaters.
using System.Collections.Generic;
using System.Xml;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceXmlStringReader
    {
        private readonly string m_xml;

        public ECInstanceXmlStringReader (string xml)
        {
            m_xml = xml;
        }

        /// <summary>A reader whose instances are of classes of that schema.</summary>
        public ECInstanceXmlStringReader (IECSchema schema, string xml) : this (xml)
        {
            SchemaContext = new IECSchema[] { schema };
        }

        public object SchemaContext { get; set; }

        public Bentley.ECObjects.Instance.IECInstance Deserialize ()
        {
            XmlDocument document = new XmlDocument ();
            document.LoadXml (m_xml);
            XmlElement element = document.DocumentElement;
            IECSchema schema = null;
            IEnumerable<IECSchema> schemas = SchemaContext as IEnumerable<IECSchema>;
            if (null != schemas)
                foreach (IECSchema candidate in schemas)
                    if (candidate.FullName == element.NamespaceURI || candidate.Name == element.NamespaceURI)
                        schema = candidate;
            if (null == schema)
                schema = ECObjects.LocateSchema (element.NamespaceURI, SchemaMatchType.LatestCompatible, null, null);
            if (null == schema)
                throw new Instance.ECObjectsException.SchemaNotFound (element.NamespaceURI);
            return new ECInstanceXmlReader (schema).Deserialize (element);
        }
    }
}
