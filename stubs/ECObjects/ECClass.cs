// Stand-in for the EC object framework: a class (or struct) with its own properties and those it inherits.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Schema
{
    public class ECClass : IECClass, IExtensibleMetadata, IECNamed
    {
        private readonly string m_name;
        private IECClass m_baseClass;
        private bool m_isStruct;
        private readonly List<IECProperty> m_properties = new List<IECProperty> ();
        private readonly List<IECInstance> m_customAttributes = new List<IECInstance> ();

        public ECClass (string name) : this (name, null, false)
        {
        }

        public ECClass (string name, bool isStruct) : this (name, null, isStruct)
        {
        }

        public ECClass (string name, IECClass baseClass) : this (name, baseClass, false)
        {
        }

        public ECClass (string name, IECClass baseClass, bool isStruct)
        {
            m_name = name;
            m_baseClass = baseClass;
            m_isStruct = isStruct;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string DisplayLabel
        {
            get { return m_displayLabel ?? m_name; }
            set { m_displayLabel = value; }
        }

        private string m_displayLabel;

        public IECClass BaseClass
        {
            get { return m_baseClass; }
        }

        public IECClass[] BaseClasses
        {
            get { return null == m_baseClass ? new IECClass[0] : new IECClass[] { m_baseClass }; }
        }

        public IList<IECInstance> CustomAttributes
        {
            get { return m_customAttributes; }
        }

        public bool IsStruct
        {
            get { return m_isStruct; }
            set { m_isStruct = value; }
        }

        public IECSchema Schema { get; set; }

        /// <summary>Adds the property; one of the same name (own or inherited) is replaced.</summary>
        public void Add (IECProperty property)
        {
            m_properties.RemoveAll (p => p.Name == property.Name);
            m_properties.Add (property);
            ECProperty own = property as ECProperty;
            if (null != own && null == own.ClassDefinition)
                own.ClassDefinition = this;
        }

        public IECProperty this[string propertyName]
        {
            get { return this.LastOrDefault (p => p.Name == propertyName); }
        }

        public IECProperty FindLocalProperty (string propertyName)
        {
            return m_properties.FirstOrDefault (p => p.Name == propertyName);
        }

        /// <summary>Removes the class's own property of that name; false when it has none.</summary>
        public bool RemoveProperty (string propertyName)
        {
            return 0 != m_properties.RemoveAll (p => p.Name == propertyName);
        }

        /// <summary>Removes the class's own properties.</summary>
        public void Clear ()
        {
            m_properties.Clear ();
        }

        public bool IsCustomAttribute { get; set; }

        public string Description { get; set; }

        public bool HasBaseClasses
        {
            get { return null != m_baseClass; }
        }

        public bool IsDomainClass { get; set; } = true;

        /// <summary>Makes the class derive from that one (the stand-in keeps one base class).</summary>
        public void AddBaseClass (IECClass baseClass)
        {
            m_baseClass = baseClass;
        }

        public IECInstance GetCustomAttributes (string className)
        {
            return m_customAttributes.Find (a => a.ClassDefinition.Name == className);
        }

        /// <summary>Applies the custom attribute; one of the same class is replaced.</summary>
        public void SetCustomAttribute (IECInstance customAttribute)
        {
            RemoveCustomAttribute (customAttribute.ClassDefinition.Name);
            m_customAttributes.Add (customAttribute);
        }

        /// <summary>The custom attributes set on the class; null when none is.</summary>
        public IList<IECInstance> GetCustomAttributeList ()
        {
            return 0 == m_customAttributes.Count ? null : new List<IECInstance> (m_customAttributes);
        }

        public void RemoveCustomAttribute (string className)
        {
            m_customAttributes.RemoveAll (a => a.ClassDefinition.Name == className);
        }

        public IECInstance CreateInstance ()
        {
            return new ECInstance (this);
        }

        public IEnumerator<IECProperty> GetEnumerator ()
        {
            IEnumerable<IECProperty> inherited = null == m_baseClass ? Enumerable.Empty<IECProperty> () : m_baseClass.Where (p => !m_properties.Any (o => o.Name == p.Name));
            return inherited.Concat (m_properties).GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        /// <summary>The class's properties; those of its base classes come first when includeInherited is set.</summary>
        public IEnumerator<IECProperty> GetEnumerator (bool includeInherited)
        {
            return includeInherited ? GetEnumerator () : m_properties.GetEnumerator ();
        }

        public override string ToString ()
        {
            return m_name;
        }
    }
}
