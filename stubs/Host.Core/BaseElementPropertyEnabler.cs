// Stand-in for the host program: the base of element property enablers, holding the name and label given at
// construction; it gives no properties of its own.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties
{
    public abstract class BaseElementPropertyEnabler : IElementPropertyEnabler
    {
        private string m_name;
        private string m_displayLabel;

        protected BaseElementPropertyEnabler (string name, string displayLabel)
        {
            m_name = name;
            m_displayLabel = displayLabel;
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public virtual string DisplayLabel
        {
            get { return m_displayLabel; }
            set { m_displayLabel = value; }
        }

        public abstract IECSchema Schema { get; }

        public virtual PropertyStatus GetProperties (ECInstanceList propertyList, Element mstnElement, ECPropertyPane.PropertyCategory categoryMask)
        {
            return PropertyStatus.SourceObjectNotSupported;
        }

        /// <summary>The first instance of GetProperties whose class is className; null when there is none.</summary>
        public virtual IECInstance GetInstance (string className, Element mstnElement)
        {
            ECInstanceList list = new ECInstanceList ();
            if (PropertyStatus.Success != GetProperties (list, mstnElement, (ECPropertyPane.PropertyCategory)(-1)))
                return null;
            foreach (IECInstance instance in list)
                if (instance.ClassDefinition.Name == className)
                    return instance;
            return null;
        }

        public virtual IECPropertyValue GetPropertyValue (string className, string accessString, Element mstnElement)
        {
            IECInstance instance = GetInstance (className, mstnElement);
            return null == instance ? null : instance[accessString];
        }

        public virtual object EvaluateProperty (string className, string accessString, Element mstnElement)
        {
            IECPropertyValue value = GetPropertyValue (className, accessString, mstnElement);
            return null == value ? null : value.NativeValue;
        }
    }
}
