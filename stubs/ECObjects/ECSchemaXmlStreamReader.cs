// Stand-in for the EC object framework: reads a schema from a stream of schema XML (as ECSchemaXmlStringReader).
using System;
using System.IO;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlStreamReader : IDisposable
    {
        private readonly Stream m_stream;

        public ECSchemaXmlStreamReader (Stream stream)
        {
            m_stream = stream;
        }

        /// <summary>The stand-in makes its own schema objects; the factory is not called.</summary>
        public ECSchemaXmlStreamReader (Stream stream, IECSchemaFactory factory) : this (stream)
        {
        }

        public void Close ()
        {
        }

        public IECSchema Deserialize ()
        {
            using (StreamReader reader = new StreamReader (m_stream, System.Text.Encoding.UTF8, true, 4096, true))
                return new ECSchemaXmlStringReader (reader.ReadToEnd ()).Deserialize ();
        }

        public void Dispose ()
        {
        }
    }
}
