// Stand-in for the EC object framework: writes a schema's XML to a stream (as ECSchemaXmlStringWriter).
using System;
using System.IO;
using System.Xml;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlStreamWriter : IDisposable
    {
        private readonly Stream m_stream;

        public ECSchemaXmlStreamWriter (Stream stream)
        {
            m_stream = stream;
        }

        public void Serialize (IECSchema schema)
        {
            using (XmlWriter writer = XmlWriter.Create (m_stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
                new ECSchemaXmlWriter ().Serialize (writer, schema);
        }

        public void Close ()
        {
        }

        public void Dispose ()
        {
        }
    }
}
