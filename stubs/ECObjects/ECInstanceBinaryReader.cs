// Stand-in for the EC object framework: reads one instance of a schema's class back from a stream written by
// ECInstanceBinaryWriter (EC instance XML in the stand-in).
using System.IO;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceBinaryReader
    {
        /// <summary>The instance the stream holds; null when the schema has no class of its name.</summary>
        public IECInstance DeserializeInstance (Stream stream, IECSchema schema)
        {
            XmlDocument document = new XmlDocument ();
            document.Load (stream);
            return new ECInstanceXmlReader (schema).Deserialize (document.DocumentElement);
        }
    }
}
