// Stand-in for the EC object framework's expressions: publishes the properties of the object an expression is
// evaluated on (an EC instance's property values, else its public .NET properties) as symbols that can be read and
// assigned.
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Expressions
{
    public class ECObjectsSymbolProvider : IECSymbolProvider
    {
        private readonly string m_name;

        public ECObjectsSymbolProvider (string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public void DocumentSymbols (XmlTextWriter writer)
        {
            writer.WriteStartElement ("SymbolProvider");
            writer.WriteAttributeString ("name", m_name);
            writer.WriteEndElement ();
        }

        public void PublishSymbols (ref ECContext context, object contextObject, StringCollection requiredSymbolSets)
        {
            if (null == contextObject)
                return;
            IECInstance instance = contextObject as IECInstance;
            if (null != instance)
            {
                foreach (IECPropertyValue value in instance)
                    context.AddSymbol (new PropertySymbol (value.AccessString, instance));
                return;
            }
            foreach (PropertyInfo property in contextObject.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && 0 == property.GetIndexParameters ().Length)
                    context.AddSymbol (new PropertySymbol (property.Name, contextObject));
            }
        }

        public void SymbolUsageComplete (StringCollection contextStrings)
        {
        }
    }
}
