// Stand-in for the EC object framework: writes an instance as EC instance XML (the form ECInstanceXmlReader reads):
// an element named after its class in the schema's namespace, a child per non-null property.
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceXmlStringWriter
    {
        public void Serialize (XmlWriter writer, IECInstance instance)
        {
            IECSchema schema = instance.ClassDefinition.Schema;
            string ns = null == schema ? "" : schema.FullName;
            writer.WriteStartElement (instance.ClassDefinition.Name, ns);
            if (!string.IsNullOrEmpty (instance.InstanceId))
                writer.WriteAttributeString ("instanceID", instance.InstanceId);
            IECRelationshipInstance relationship = instance as IECRelationshipInstance;
            if (null != relationship && null != relationship.Source && null != relationship.Target)
            {
                writer.WriteAttributeString ("sourceInstanceID", relationship.Source.InstanceId);
                writer.WriteAttributeString ("sourceClass", relationship.Source.ClassDefinition.Name);
                writer.WriteAttributeString ("targetInstanceID", relationship.Target.InstanceId);
                writer.WriteAttributeString ("targetClass", relationship.Target.ClassDefinition.Name);
            }
            foreach (IECPropertyValue value in instance)
                WriteValue (writer, value.Property.Name, value, ns);
            writer.WriteEndElement ();
        }

        /// <summary>The instance's XML as a string.</summary>
        public string Serialize (IECInstance instance)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder ();
            using (XmlWriter writer = XmlWriter.Create (text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                Serialize (writer, instance);
            return text.ToString ();
        }

        private static void WriteValue (XmlWriter writer, string name, IECPropertyValue value, string ns)
        {
            if (value.IsNull)
                return;
            writer.WriteStartElement (name, ns);
            if (value.IsArray)
            {
                IECArrayValue array = (IECArrayValue)value;
                for (int i = 0; i < array.Count; i++)
                    WriteValue (writer, array[i].Type.Name, array[i], ns);
            }
            else if (value.IsStruct || value.Type is IECClass)
            {
                foreach (IECPropertyValue member in (IECNamedValueContainer)value)
                    WriteValue (writer, member.Property.Name, member, ns);
            }
            else
                writer.WriteString (value.StringValue);
            writer.WriteEndElement ();
        }
    }
}
