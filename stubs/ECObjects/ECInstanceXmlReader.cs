// Stand-in for the EC object framework: reads instances from EC instance XML. An instance is an element named
// after its class; each child element holds a property: text for a primitive, member elements for a struct,
// one element per member for an array.
using System.Xml;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public class ECInstanceXmlReader
    {
        private readonly IECSchema m_schema;

        public ECInstanceXmlReader (IECSchema schema)
        {
            m_schema = schema;
        }

        /// <summary>The instance the element holds; null when the schema has no class of the element's name.</summary>
        public IECInstance Deserialize (XmlElement instanceElement)
        {
            return Deserialize (instanceElement, null);
        }

        /// <summary>The instance a stream holds as its document element; the delegate, when given, makes the instance of the class.</summary>
        public IECInstance Deserialize (System.IO.Stream stream, CreateInstanceDelegate createInstance)
        {
            XmlDocument document = new XmlDocument ();
            document.Load (stream);
            return Deserialize (document.DocumentElement, createInstance);
        }

        private IECInstance Deserialize (XmlElement instanceElement, CreateInstanceDelegate createInstance)
        {
            IECClass ecClass = m_schema[instanceElement.LocalName];
            if (null == ecClass)
                return null;
            IECInstance instance = null != createInstance ? createInstance (ecClass) : ecClass.CreateInstance ();
            if (null == instance)
                return null;
            string instanceId = instanceElement.GetAttribute ("instanceID");
            if (instanceId.Length > 0)
                instance.InstanceId = instanceId;
            IECRelationshipInstance relationship = instance as IECRelationshipInstance;
            if (null != relationship && instanceElement.HasAttribute ("sourceInstanceID"))
            {
                relationship.Source = ReadEnd (instanceElement.GetAttribute ("sourceClass"), instanceElement.GetAttribute ("sourceInstanceID"));
                relationship.Target = ReadEnd (instanceElement.GetAttribute ("targetClass"), instanceElement.GetAttribute ("targetInstanceID"));
            }
            ReadMembers (instance, instanceElement);
            return instance;
        }

        /// <summary>A relationship end as the XML names it: an instance of its class carrying only its id.</summary>
        private IECInstance ReadEnd (string className, string instanceId)
        {
            IECClass ecClass = m_schema[className] ?? new ECClass (className);
            IECInstance end = ecClass.CreateInstance ();
            end.InstanceId = instanceId;
            return end;
        }

        private static void ReadMembers (IECValueContainer container, XmlElement parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (null == element)
                    continue;
                IECPropertyValue found = container.GetPropertyValue (element.LocalName);
                if (found is Lightweight.LightweightPropertyValue)
                {
                    ReadLightweightValue ((Lightweight.LightweightPropertyValue)found, element);
                    continue;
                }
                ECPropertyValue value = found as ECPropertyValue;
                if (null == value)
                    continue;
                if (value.IsArray)
                {
                    foreach (XmlNode memberNode in element.ChildNodes)
                    {
                        XmlElement memberElement = memberNode as XmlElement;
                        if (null == memberElement)
                            continue;
                        ECPropertyValue member = value.AddArrayElement ();
                        if (member.Type is IECClass)
                            ReadMembers (member, memberElement);
                        else
                            member.StringValue = memberElement.InnerText;
                    }
                }
                else if (value.Type is IECClass)
                    ReadMembers (value, element);
                else
                    value.StringValue = element.InnerText;
            }
        }

        /// <summary>A lightweight instance's value: an array's or a struct's members by their elements, else the element's text.</summary>
        private static void ReadLightweightValue (Lightweight.LightweightPropertyValue value, XmlElement element)
        {
            if (value.IsArray)
            {
                // One element per member, in order.
                value.ArrayClear ();
                int index = 0;
                foreach (XmlNode node in element.ChildNodes)
                    if (node is XmlElement)
                        ReadLightweightValue ((Lightweight.LightweightPropertyValue)value[index++], (XmlElement)node);
                return;
            }
            if (!value.IsStruct)
            {
                value.StringValue = element.InnerText;
                return;
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                Lightweight.LightweightPropertyValue member = node is XmlElement ? value.GetMember (node.LocalName) : null;
                if (null != member)
                    ReadLightweightValue (member, (XmlElement)node);
            }
        }
    }
}
