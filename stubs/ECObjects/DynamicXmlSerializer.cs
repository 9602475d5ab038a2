// Stand-in for the framework's serialization: reads an object from XML by its element name. Only queries (ECQuery)
// are known; their classes resolve in the schemas the QueryDeserializationSchemaContext entry holds.
using System.Collections.Generic;
using System.Xml;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Schema;

namespace Bentley.Serialization
{
    public static class DynamicXmlSerializer
    {
        /// <summary>The object the XML holds; null when its element is not one this serializer knows.</summary>
        public static object Deserialize (XmlReader reader, IExtendedParameters extendedParameters)
        {
            reader.MoveToContent ();
            if (reader.Name != "ECQuery")
                return null;
            object context = null;
            if (null != extendedParameters)
                QueryDeserializationSchemaContext.TryGetFrom (extendedParameters, out context);
            return ECQuery.ReadXml (reader, context as IEnumerable<IECSchema>);
        }

        /// <summary>Writes the attribute that names the object's type, so a reader knows what to create.</summary>
        public static void WriteTypeAttribute (XmlWriter writer, object value)
        {
            writer.WriteAttributeString ("type", value.GetType ().AssemblyQualifiedName);
        }
    }
}
