// Stand-in for the EC object framework: an instance kept in memory, one value per property of its class.
using System.Collections;
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public class ECInstance : IECInstance, System.ICloneable
    {
        private readonly IECClass m_class;
        private readonly ECPropertyValue m_values;
        private readonly ECRelationshipInstanceList m_relationships = new ECRelationshipInstanceList ();
        private OptimizedDictionary<object> m_extendedData;

        public ECInstance (IECClass ecClass)
        {
            m_class = ecClass;
            m_values = ECPropertyValue.CreateStruct (this, ecClass);
        }

        public IECClass ClassDefinition
        {
            get { return m_class; }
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

        public event ECPropertyValueChangedHandler ECPropertyValueChanged;

        internal void OnPropertyValueChanged (IECPropertyValue propertyValue)
        {
            ECPropertyValueChanged?.Invoke (this, new ECPropertyValueChangedEventArgs (propertyValue));
        }

        public event ECArrayCountChangedHandler ECArrayCountChanged;

        /// <summary>Drops every handler of the value-changed and array-count-changed events.</summary>
        internal void ClearInstanceChangedEvents ()
        {
            ECPropertyValueChanged = null;
            ECArrayCountChanged = null;
        }

        internal void OnArrayCountChanged (IECPropertyValue arrayValue)
        {
            ECArrayCountChanged?.Invoke (this, new ECArrayCountChangedEventArgs (arrayValue));
        }

        /// <summary>The value at the access string; an array index past the end appends members up to it.</summary>
        public IECPropertyValue this[string accessString]
        {
            get { return m_values.GetPropertyValue (accessString, true); }
        }

        public IECPropertyValue GetPropertyValue (string accessString)
        {
            return m_values.GetPropertyValue (accessString);
        }

        public IECRelationshipInstanceList GetRelationshipInstances ()
        {
            return m_relationships;
        }

        public void RemoveValue (IECPropertyValue propertyValue)
        {
            propertyValue.NativeValue = null;
        }

        /// <summary>The values of the class's properties, in the class's order.</summary>
        public IEnumerator<IECPropertyValue> GetEnumerator ()
        {
            foreach (IECProperty property in m_class)
                yield return m_values.GetPropertyValue (property.Name);
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        /// <summary>A new instance of the same class with a copy of each primitive value and the same id.</summary>
        public object Clone ()
        {
            ECInstance copy = new ECInstance (m_class);
            copy.InstanceId = InstanceId;
            copy.ReferenceObject = ReferenceObject;
            foreach (IECPropertyValue value in this)
                if (!(value.Property.Type is IECClass) && !(value.Property.Type is ECArrayType))
                    copy[value.AccessString].NativeValue = value.NativeValue;
            return copy;
        }

        public override string ToString ()
        {
            return m_class.Name;
        }
    }
}
