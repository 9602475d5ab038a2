// Stand-in for the EC object framework: writes a schema (its references, classes, base classes, properties) as XML.
using System.Xml;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECSchemaXmlWriter
    {
        public void Serialize (XmlWriter writer, IECSchema schema)
        {
            writer.WriteStartElement ("ECSchema");
            writer.WriteAttributeString ("schemaName", schema.Name);
            writer.WriteAttributeString ("version", string.Format ("{0:D2}.{1:D2}", schema.VersionMajor, schema.VersionMinor));
            foreach (IECSchema reference in schema.GetReferencedSchemas ())
            {
                writer.WriteStartElement ("ECSchemaReference");
                writer.WriteAttributeString ("name", reference.Name);
                writer.WriteAttributeString ("version", string.Format ("{0:D2}.{1:D2}", reference.VersionMajor, reference.VersionMinor));
                writer.WriteEndElement ();
            }
            foreach (IECClass ecClass in schema.GetClasses ())
            {
                writer.WriteStartElement (ecClass is IECRelationshipClass ? "ECRelationshipClass" : "ECClass");
                writer.WriteAttributeString ("typeName", ecClass.Name);
                writer.WriteAttributeString ("isStruct", ecClass.IsStruct ? "True" : "False");
                if (ecClass.DisplayLabel != ecClass.Name)
                    writer.WriteAttributeString ("displayLabel", ecClass.DisplayLabel);
                if (null != ecClass.BaseClass)
                    writer.WriteElementString ("BaseClass", ecClass.BaseClass.Name);
                foreach (IECProperty property in ecClass)
                {
                    if (null == ecClass.FindLocalProperty (property.Name))
                        continue;
                    writer.WriteStartElement ("ECProperty");
                    writer.WriteAttributeString ("propertyName", property.Name);
                    writer.WriteAttributeString ("typeName", property.Type.Name);
                    if (property.DisplayLabel != property.Name)
                        writer.WriteAttributeString ("displayLabel", property.DisplayLabel);
                    writer.WriteEndElement ();
                }
                writer.WriteEndElement ();
            }
            writer.WriteEndElement ();
        }
    }
}
