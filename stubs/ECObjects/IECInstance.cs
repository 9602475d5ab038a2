// Stand-in for the EC object framework: an instance of a class holding a value for each property.
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public interface IECInstance : IECValueContainer, IECNamedValueContainer, IEnumerable<IECPropertyValue>, IExtendable
    {
        IECClass ClassDefinition { get; }
        string InstanceId { get; set; }
        /// <summary>The host object the instance describes (an element, a model), if any.</summary>
        object ReferenceObject { get; set; }
        IECPropertyValue this[string accessString] { get; }
        /// <summary>The relationships this instance was loaded with.</summary>
        IECRelationshipInstanceList GetRelationshipInstances ();
        /// <summary>Clears the value (it reads as null afterwards).</summary>
        void RemoveValue (IECPropertyValue propertyValue);
        /// <summary>Raised after a value of the instance is set.</summary>
        event ECPropertyValueChangedHandler ECPropertyValueChanged;
    }
}
