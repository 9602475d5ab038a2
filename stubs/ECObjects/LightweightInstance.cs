// Stand-in for the EC object framework: an instance of a lightweight class; each value is read and written
// through its property's lightweight type, on the instance data given at creation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Bentley.Collections;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightInstance : Instance.IECInstance, IECLightweightContainer
    {
        private readonly IECClass m_class;
        private object m_instanceData;
        private readonly Instance.ECRelationshipInstanceList m_relationships = new Instance.ECRelationshipInstanceList ();
        private OptimizedDictionary<object> m_extendedData;

        public LightweightInstance (IECClass ecClass, object instanceData)
        {
            m_class = ecClass;
            m_instanceData = instanceData;
        }

        public IECClass ClassDefinition
        {
            get { return m_class; }
        }

        /// <summary>The caller's object that holds the values.</summary>
        public object InstanceData
        {
            get { return m_instanceData; }
            set { m_instanceData = value; }
        }

        public string InstanceId { get; set; }

        public object ReferenceObject { get; set; }

        public IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }

        public event Instance.ECPropertyValueChangedHandler ECPropertyValueChanged;

        internal void OnPropertyValueChanged (Instance.IECPropertyValue propertyValue)
        {
            ECPropertyValueChanged?.Invoke (this, new Instance.ECPropertyValueChangedEventArgs (propertyValue));
        }

        public Instance.IECPropertyValue this[string accessString]
        {
            get { return GetPropertyValue (accessString); }
        }

        /// <summary>The value of the property of that name; null when the class has none.</summary>
        public Instance.IECPropertyValue GetPropertyValue (string accessString)
        {
            // "Struct.Member": a member of a struct property, read from the same instance data.
            int dot = accessString.IndexOf ('.');
            if (dot > 0)
            {
                LightweightClass structClass = (m_class[accessString.Substring (0, dot)] as LightweightProperty)?.Type as LightweightClass;
                return null == structClass ? null : ((LightweightInstance)structClass.CreateInstance (m_instanceData)).GetPropertyValue (accessString.Substring (dot + 1));
            }
            LightweightProperty property = m_class[accessString] as LightweightProperty;
            if (null == property)
                return null;
            LightweightPrimitiveType type = property.Type as LightweightPrimitiveType;
            return (null == type ? null : type.CreateValue (property, this)) ?? new LightweightPropertyValue (this, property);
        }

        public Instance.IECRelationshipInstanceList GetRelationshipInstances ()
        {
            return m_relationships;
        }

        public void RemoveValue (Instance.IECPropertyValue propertyValue)
        {
            propertyValue.NativeValue = null;
        }

        public IEnumerator<Instance.IECPropertyValue> GetEnumerator ()
        {
            return m_class.OfType<LightweightProperty> ().Select (p => GetPropertyValue (p.Name)).GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        public override string ToString ()
        {
            return m_class.Name;
        }
    }
}
