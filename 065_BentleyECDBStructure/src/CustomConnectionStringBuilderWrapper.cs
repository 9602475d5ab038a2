/*
 * Presents a DbConnectionStringBuilder to designers with only a chosen subset of its properties,
 * by implementing ICustomTypeDescriptor. The constructor records the allowed property names.
 * GetProperties rebuilds the matching descriptors from the builder on every call and returns them
 * as a read-only collection. The other descriptor methods forward to TypeDescriptor for the
 * builder. GetPropertyOwner returns the builder, so edits made through the returned descriptors
 * land on the builder rather than on the wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Security.Permissions;

namespace Bentley.EC.DBStructure
{
    internal class CustomConnectionStringBuilderWrapper : ICustomTypeDescriptor, IConnectionStringBuilderWrapper
    {
        /// <summary>
        /// Allowed names, in the caller's order. A name repeated in the input list is stored twice
        /// and so yields its descriptor twice.
        /// </summary>
        private List<string> m_browseableProperties = new List<string>();
        /// <summary>
        /// Cache that RebuildPropertyDescriptors clears and refills on every call.
        /// </summary>
        private List<PropertyDescriptor> m_propertyDescriptors = new List<PropertyDescriptor>();
        private DbConnectionStringBuilder m_connectionStringBuilder;

        internal CustomConnectionStringBuilderWrapper(DbConnectionStringBuilder wrappedBuilder)
            : this(wrappedBuilder, null)
        { }

        internal CustomConnectionStringBuilderWrapper(DbConnectionStringBuilder wrappedBuilder,
            IEnumerable<string> browseableProperties)
        {
            // A null builder is rejected, so later members can use m_connectionStringBuilder
            // without checks.
            if (wrappedBuilder == null)
                throw new ArgumentNullException("wrappedBuilder", "Only a non null object could be wrapped");

            m_connectionStringBuilder = wrappedBuilder;
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(m_connectionStringBuilder);

            // With no list, every property the builder exposes is allowed. With a list such as
            // ["Data Source", "Bogus"], only names the builder actually exposes are kept, here
            // just "Data Source".
            if (browseableProperties == null)
            {
                for (int i = 0; i < props.Count; i++)
                    m_browseableProperties.Add(props[i].Name);
            }
            else
            {
                foreach (string propName in browseableProperties)
                {
                    if (props[propName] == null)
                        continue;
                    m_browseableProperties.Add(propName);
                }
            }
            RebuildPropertyDescriptors();
        }

        /// <summary>
        /// Descriptors are fetched fresh from the builder each time. A stored name whose descriptor
        /// is no longer found is skipped by the null check instead of failing.
        /// </summary>
        private void RebuildPropertyDescriptors()
        {
            PropertyDescriptorCollection props =
                TypeDescriptor.GetProperties(m_connectionStringBuilder);
            m_propertyDescriptors.Clear();
            foreach (string prop in m_browseableProperties)
            {
                PropertyDescriptor descriptor = props[prop];
                if (descriptor != null)
                    m_propertyDescriptors.Add(descriptor);
            }
        }
        [Browsable(false)]
        public List<string> BrowseableProperties
        {
            // Returns a copy, so callers cannot change the filter.
            get { return new List<string>(m_browseableProperties); }
        }
        [Browsable(false)]
        public DbConnectionStringBuilder WrappedBuilder
        {
            get { return m_connectionStringBuilder; }
        }

        #region ICustomTypeDescriptor Members

        /// <summary>
        /// The attribute filter is ignored; the same filtered set is returned either way.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }
        public PropertyDescriptorCollection GetProperties()
        {
            this.RebuildPropertyDescriptors();
            // The true argument makes the collection read-only. It is built from a snapshot array
            // of the cache.
            return new PropertyDescriptorCollection(m_propertyDescriptors.ToArray(), true);
        }
        public AttributeCollection GetAttributes()
        {
            // Passing true asks TypeDescriptor to skip the builder's own custom type descriptor.
            // The same applies to the forwarding methods below.
            return TypeDescriptor.GetAttributes(m_connectionStringBuilder, true);
        }
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(m_connectionStringBuilder, true);
        }
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(m_connectionStringBuilder, true);
        }
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(m_connectionStringBuilder, true);
        }
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(m_connectionStringBuilder, true);
        }
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(m_connectionStringBuilder, true);
        }
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(m_connectionStringBuilder, editorBaseType, true);
        }
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(m_connectionStringBuilder, attributes, true);
        }
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(m_connectionStringBuilder, true);
        }
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return m_connectionStringBuilder;
        }

        #endregion
    }
}
