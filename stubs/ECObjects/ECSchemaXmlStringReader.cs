// Stand-in for the EC object framework: reads a schema from the XML ECSchemaXmlWriter writes; references are
// found through the framework's schema locaters. With a schema factory, the factory makes the schema, its classes
// and properties (a property it returns no object for is left out).
using System.Xml;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlStringReader
    {
        private readonly string m_xml;
        private readonly IECSchemaFactory m_factory;

        public ECSchemaXmlStringReader (string xml)
        {
            m_xml = xml;
        }

        public ECSchemaXmlStringReader (string xml, IECSchemaFactory factory) : this (xml)
        {
            m_factory = factory;
        }

        public IECSchema Deserialize ()
        {
            XmlDocument document = new XmlDocument ();
            document.LoadXml (m_xml);
            XmlElement root = document.DocumentElement;
            string[] version = root.GetAttribute ("version").Split ('.');
            IECSchema schema = null == m_factory ? new ECSchema (root.GetAttribute ("schemaName"), int.Parse (version[0]), int.Parse (version[1]), null)
                : m_factory.CreateSchema (root.GetAttribute ("schemaName"), int.Parse (version[0]), int.Parse (version[1]), null);
            foreach (XmlElement reference in root.SelectNodes ("ECSchemaReference"))
            {
                IECSchema referenced = Bentley.ECObjects.ECObjects.LocateSchema (reference.GetAttribute ("name") + "." + reference.GetAttribute ("version"), SchemaMatchType.Exact, null, null);
                if (null != referenced)
                    ((ECSchema)schema).AddReferencedSchema (referenced);
            }
            foreach (XmlElement classElement in root.SelectNodes ("ECClass|ECRelationshipClass"))
            {
                XmlNode baseName = classElement.SelectSingleNode ("BaseClass");
                IECClass baseClass = null == baseName ? null : schema[baseName.InnerText];
                ECClass ecClass;
                if (null != m_factory)
                    ecClass = (ECClass)(classElement.LocalName == "ECRelationshipClass" ? m_factory.CreateRelationshipClass (schema, classElement.GetAttribute ("typeName"), baseClass)
                        : m_factory.CreateClass (schema, classElement.GetAttribute ("typeName"), baseClass, classElement.GetAttribute ("isStruct") == "True"));
                else
                    ecClass = classElement.LocalName == "ECRelationshipClass" ? new ECRelationshipClass (classElement.GetAttribute ("typeName"))
                        : new ECClass (classElement.GetAttribute ("typeName"), baseClass, classElement.GetAttribute ("isStruct") == "True");
                foreach (XmlElement propertyElement in classElement.SelectNodes ("ECProperty|ECStructProperty|ECArrayProperty|ECStructArrayProperty"))
                {
                    // Struct properties name a struct class of the schema (declared before); array kinds hold members
                    // of the named type.
                    string typeName = propertyElement.GetAttribute ("typeName");
                    IECType type = Bentley.ECObjects.ECObjects.GetInstalledType (typeName) ?? schema[typeName] ?? Primitive (typeName);
                    if (propertyElement.LocalName.EndsWith ("ArrayProperty"))
                        type = new ECArrayType (type);
                    ECProperty property = null == m_factory ? new ECProperty (propertyElement.GetAttribute ("propertyName"), type)
                        : (ECProperty)m_factory.CreateProperty (ecClass, propertyElement.GetAttribute ("propertyName"), type);
                    if (null == property)
                        continue;
                    if (propertyElement.HasAttribute ("displayLabel"))
                        property.DisplayLabel = propertyElement.GetAttribute ("displayLabel");
                    ecClass.Add (property);
                }
                if (classElement.HasAttribute ("displayLabel"))
                    ecClass.DisplayLabel = classElement.GetAttribute ("displayLabel");
                schema.AddClass (ecClass);
            }
            return schema;
        }

        /// <summary>The primitive type of that name; string for any other name.</summary>
        private static IECType Primitive (string typeName)
        {
            foreach (ECPrimitiveType type in new[] { Bentley.ECObjects.ECObjects.IntegerType, Bentley.ECObjects.ECObjects.BooleanType, Bentley.ECObjects.ECObjects.DoubleType,
                Bentley.ECObjects.ECObjects.PointType, Bentley.ECObjects.ECObjects.LongType, Bentley.ECObjects.ECObjects.DateTimeType, Bentley.ECObjects.ECObjects.BinaryType })
                if (type.Name == typeName)
                    return type;
            return Bentley.ECObjects.ECObjects.StringType;
        }
    }
}
