// Stand-in for the framework's serialization: an object that writes and reads its own XML, given extra parameters.
using System.Xml;
using Bentley.EC.Persistence;

namespace Bentley.Serialization
{
    public interface IXmlSerializableWithContext
    {
        void ReadXml (XmlReader reader, IExtendedParameters parameters);
        void WriteXml (XmlWriter writer, IExtendedParameters parameters);
    }
}
