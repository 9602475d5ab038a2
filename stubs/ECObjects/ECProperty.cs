// Stand-in for the EC object framework: a property of a class, with its presentation metadata.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public class ECProperty : IECProperty, IECCustomAttributeContainer, System.IComparable, Bentley.Collections.IExtendable
    {
        private Bentley.Collections.OptimizedDictionary<object> m_extendedData;

        public Bentley.Collections.IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public Bentley.Collections.IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }

        private readonly string m_name;
        private readonly IECType m_type;
        private string m_displayLabel;
        private readonly Dictionary<string, object> m_attributes = new Dictionary<string, object> ();

        public IECClass ClassDefinition { get; internal set; }

        public IECProperty BaseProperty
        {
            get { return null == ClassDefinition || null == ClassDefinition.BaseClass ? null : ClassDefinition.BaseClass[m_name]; }
        }

        public ECProperty (string name, IECType type)
        {
            m_name = name;
            m_type = type;
        }

        public string Name
        {
            get { return m_name; }
        }

        public IECType Type
        {
            get { return m_type; }
        }

        /// <summary>Properties sort by name (ordinal).</summary>
        public int CompareTo (object other)
        {
            return string.CompareOrdinal (m_name, (other as IECProperty)?.Name);
        }

        public string DisplayLabel
        {
            get { return m_displayLabel ?? m_name; }
            set { m_displayLabel = value; }
        }

        public object MinimumValue { get; set; }

        public object MaximumValue { get; set; }

        public bool IsReadOnly { get; set; }

        public string Description { get; set; }

        public Bentley.ECObjects.Instance.IECInstance[] GetCustomAttributes ()
        {
            return new List<Bentley.ECObjects.Instance.IECInstance> (GetCustomAttributeList ()).ToArray ();
        }

        public IList<Bentley.ECObjects.Instance.IECInstance> CustomAttributes
        {
            get { return GetCustomAttributeList (); }
        }

        public IList<Bentley.ECObjects.Instance.IECInstance> GetCustomAttributeList ()
        {
            List<Bentley.ECObjects.Instance.IECInstance> list = new List<Bentley.ECObjects.Instance.IECInstance> ();
            foreach (KeyValuePair<string, object> entry in m_attributes)
                if (entry.Key.StartsWith ("CustomAttribute:") && entry.Value is Bentley.ECObjects.Instance.IECInstance)
                    list.Add ((Bentley.ECObjects.Instance.IECInstance)entry.Value);
            return list;
        }

        /// <summary>The custom attribute of that class set on the property; null when none is.</summary>
        public Bentley.ECObjects.Instance.IECInstance GetCustomAttributes (string className)
        {
            object attribute;
            return m_attributes.TryGetValue ("CustomAttribute:" + className, out attribute) ? attribute as Bentley.ECObjects.Instance.IECInstance : null;
        }

        public void RemoveCustomAttribute (string className)
        {
            m_attributes.Remove ("CustomAttribute:" + className);
        }

        public IDictionary<string, object> Attributes
        {
            get { return m_attributes; }
        }

        /// <summary>Sets a custom attribute (an instance of the attribute's class), replacing one of the same class.</summary>
        public void SetCustomAttribute (Bentley.ECObjects.Instance.IECInstance customAttribute)
        {
            m_attributes["CustomAttribute:" + customAttribute.ClassDefinition.Name] = customAttribute;
        }
    }
}
