// Stand-in for the VisualHint smart property grid: the value of a property row, read and written on the bound
// object's member by reflection, or held by the row itself for a managed property, or (a child row of an
// expandable value such as a point) read and written on the parent row's current value.
using System;
using System.ComponentModel;
using System.Globalization;

namespace VisualHint.SmartPropertyGrid
{
    public class PropertyValue
    {
        private readonly object container;
        private object managedValue;
        private readonly PropertyValue parent;
        // The bound member: of the container, or of the parent row's current value; null for a managed value.
        private readonly PropertyDescriptor descriptor;

        internal PropertyValue(object container, string memberName)
        {
            this.container = container;
            this.descriptor = TypeDescriptor.GetProperties(container)[memberName];
            if (this.descriptor == null)
                throw new ArgumentException("No property '" + memberName + "' on " + container.GetType().FullName);
            UnderlyingType = this.descriptor.PropertyType;
            ReadOnly = this.descriptor.IsReadOnly;
        }

        internal PropertyValue(Type type, object value)
        {
            UnderlyingType = type;
            this.managedValue = value;
        }

        internal PropertyValue(PropertyValue parent, PropertyDescriptor descriptor)
        {
            this.parent = parent;
            this.descriptor = descriptor;
            UnderlyingType = descriptor.PropertyType;
            ReadOnly = descriptor.IsReadOnly || parent.ReadOnly;
        }

        public Type UnderlyingType { get; private set; }

        public object TargetInstance { get { return parent != null ? parent.GetValue() : container; } }

        public bool ReadOnly { get; set; }

        public object PreviousValue { get; private set; }

        public bool PreviousValueValid { get; private set; }

        /// <summary>Validator checked before a value typed in the grid is written.</summary>
        public PropertyValidatorBase Validator { get; set; }

        public object GetValue()
        {
            if (descriptor == null)
                return managedValue;
            object owner = TargetInstance;
            return owner != null ? descriptor.GetValue(owner) : null;
        }

        /// <summary>Writes the value and keeps the one it replaces as PreviousValue.</summary>
        public void SetValue(object value)
        {
            PreviousValue = GetValue();
            PreviousValueValid = true;
            if (descriptor != null)
                descriptor.SetValue(TargetInstance, value);
            else
                managedValue = value;
        }

        /// <summary>The value as text, through the member's type converter when it has one.</summary>
        public string DisplayString
        {
            get
            {
                object v = GetValue();
                if (v == null)
                    return string.Empty;
                return GetConverter().ConvertToString(null, CultureInfo.CurrentCulture, v);
            }
        }

        /// <summary>Turns text typed in the grid into a value of the property's type.</summary>
        public object ConvertFromString(string text)
        {
            if (UnderlyingType == typeof(string))
                return text;
            return GetConverter().ConvertFromString(null, CultureInfo.CurrentCulture, text);
        }

        internal TypeConverter GetConverter()
        {
            return descriptor != null ? descriptor.Converter : TypeDescriptor.GetConverter(UnderlyingType);
        }
    }
}
