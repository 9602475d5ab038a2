// Stand-in for the EC object framework: reads a schema from a stream of schema XML (as ECSchemaXmlStringReader).
using System;
using System.IO;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlStreamReader : IDisposable
    {
        private readonly Stream m_stream;
        private readonly IECSchemaFactory m_factory;

        public ECSchemaXmlStreamReader (Stream stream)
        {
            m_stream = stream;
        }

        /// <summary>The factory makes the schema, its classes and properties.</summary>
        public ECSchemaXmlStreamReader (Stream stream, IECSchemaFactory factory) : this (stream)
        {
            m_factory = factory;
        }

        public void Close ()
        {
        }

        public IECSchema Deserialize ()
        {
            using (StreamReader reader = new StreamReader (m_stream, System.Text.Encoding.UTF8, true, 4096, true))
                return new ECSchemaXmlStringReader (reader.ReadToEnd (), m_factory).Deserialize ();
        }

        public void Dispose ()
        {
        }
    }
}
