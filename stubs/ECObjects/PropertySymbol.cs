// Stand-in for the EC object framework's expressions: a property of the object an expression is evaluated on (an EC
// instance's property value, else a public .NET property); it can be read and assigned.
using System;
using System.Reflection;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Expressions
{
    public class PropertySymbol : Symbol
    {
        private readonly object m_owner;

        public PropertySymbol (string name, object owner)
            : base (name)
        {
            m_owner = owner;
        }

        public object GetValue ()
        {
            IECInstance instance = m_owner as IECInstance;
            if (null != instance)
            {
                IECPropertyValue value = instance[Name];
                return null == value || value.IsNull ? null : value.NativeValue;
            }
            return m_owner.GetType ().GetProperty (Name).GetValue (m_owner, null);
        }

        public void SetValue (object value)
        {
            IECInstance instance = m_owner as IECInstance;
            if (null != instance)
            {
                IECPropertyValue propertyValue = instance[Name];
                object current = propertyValue.IsNull ? null : propertyValue.NativeValue;
                propertyValue.NativeValue = null == current || null == value ? value : Convert.ChangeType (value, current.GetType ());
                return;
            }
            PropertyInfo property = m_owner.GetType ().GetProperty (Name);
            if (!property.CanWrite)
                throw new InvalidOperationException ("Property " + Name + " is read-only");
            Type type = property.PropertyType;
            object converted = null == value ? null : type.IsEnum ? Enum.ToObject (type, Convert.ToInt64 (value)) : Convert.ChangeType (value, type);
            property.SetValue (m_owner, converted, null);
        }
    }
}
