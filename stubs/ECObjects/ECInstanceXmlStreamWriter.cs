// Stand-in for the EC object framework: writes one instance's XML to a stream (the form ECInstanceXmlReader reads).
using System.IO;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceXmlStreamWriter
    {
        private readonly Stream m_stream;

        public ECInstanceXmlStreamWriter (Stream stream)
        {
            m_stream = stream;
        }

        /// <summary>The stand-in writes the same XML either way.</summary>
        public bool Unformatted { get; set; }

        public void Serialize (IECInstance instance)
        {
            new ECInstanceBinaryWriter ().SerializeInstance (m_stream, instance);
        }

        public void Close ()
        {
            m_stream.Flush ();
        }
    }
}
