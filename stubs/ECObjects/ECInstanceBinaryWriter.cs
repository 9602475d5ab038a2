// Stand-in for the EC object framework: writes one instance to a stream. The stand-in writes it as EC instance
// XML (the form ECInstanceXmlReader reads): an element named after the class, a child element a set value.
using System.IO;
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceBinaryWriter
    {
        public byte[] SerializeInstance (IECInstance instance)
        {
            using (MemoryStream stream = new MemoryStream ())
            {
                SerializeInstance (stream, instance);
                return stream.ToArray ();
            }
        }

        public void SerializeInstance (Stream stream, IECInstance instance)
        {
            XmlDocument document = new XmlDocument ();
            XmlElement root = document.CreateElement (instance.ClassDefinition.Name);
            if (null != instance.InstanceId)
                root.SetAttribute ("instanceID", instance.InstanceId);
            document.AppendChild (root);
            WriteMembers (root, instance);
            document.Save (stream);
        }

        private static void WriteMembers (XmlElement parent, System.Collections.Generic.IEnumerable<IECPropertyValue> values)
        {
            foreach (IECPropertyValue value in values)
            {
                if (value.IsNull)
                    continue;
                XmlElement element = parent.OwnerDocument.CreateElement (value.Property.Name);
                ECPropertyValue structValue = value as ECPropertyValue;
                if (null != structValue && structValue.Type is IECClass)
                {
                    IECClass structClass = (IECClass)structValue.Type;
                    System.Collections.Generic.List<IECPropertyValue> members = new System.Collections.Generic.List<IECPropertyValue> ();
                    foreach (IECProperty member in structClass)
                        members.Add (structValue.GetPropertyValue (member.Name));
                    WriteMembers (element, members);
                }
                else if (value is Lightweight.LightweightPropertyValue && value.IsArray)
                    WriteMembers (element, (IECArrayValue)value);
                else if (value is Lightweight.LightweightPropertyValue && value.IsStruct)
                {
                    Lightweight.LightweightPropertyValue lwStruct = (Lightweight.LightweightPropertyValue)value;
                    System.Collections.Generic.List<IECPropertyValue> members = new System.Collections.Generic.List<IECPropertyValue> ();
                    foreach (IECProperty member in (IECClass)value.Property.Type)
                        members.Add (lwStruct.GetMember (member.Name));
                    WriteMembers (element, members);
                }
                else
                    element.InnerText = value.StringValue;
                parent.AppendChild (element);
            }
        }
    }
}
