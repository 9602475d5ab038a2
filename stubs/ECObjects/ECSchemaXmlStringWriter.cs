// Stand-in for the EC object framework: a schema's XML as a string.
using System.IO;
using System.Xml;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlStringWriter
    {
        public string Serialize (IECSchema schema)
        {
            StringWriter text = new StringWriter ();
            using (XmlWriter writer = XmlWriter.Create (text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new ECSchemaXmlWriter ().Serialize (writer, schema);
            return text.ToString ();
        }
    }
}
