// Stand-in for the EC property pane's multi-instance grid: the properties the instances of a list set share, one
// descriptor a property (reading their common value, writing all of them), grouped by category (ECPropertyPane's
// SetCategory; properties without one in an untitled group first, the others by category priority, highest first).
// Hidden properties and those a filter hides are left out; those a filter disables are read-only.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI.MultiPropertyGrid
{
    public class ECMultiInstancePropertyAdapter
    {
        /// <summary>The text the property pane shows for the value when no formatter applies.</summary>
        public static string GetDefaultDisplayString (IECPropertyValue propertyValue)
        {
            return PropertyValueUtility.GetDefaultDisplayString (propertyValue);
        }

        private readonly ECInstanceListSet m_listSet;
        private readonly ECFilterList m_filters;
        private readonly string m_requestor;
        private readonly string m_stateFileName;

        public ECMultiInstancePropertyAdapter (ECInstanceListSet listSet, ECFilterList filters, ECMenuProviderList menuProviders, string requestor, string stateFileName)
        {
            m_listSet = listSet;
            m_filters = filters ?? new ECFilterList ();
            m_requestor = requestor;
            m_stateFileName = stateFileName;
        }

        public IList GetTypeDescriptors ()
        {
            List<ECCategoryTypeDescriptor> categories = new List<ECCategoryTypeDescriptor> ();
            ECInstanceList instances = null == m_listSet || 0 == m_listSet.Count ? new ECInstanceList () : m_listSet[0];
            if (0 == instances.Count)
                return categories;
            foreach (IECPropertyValue first in instances[0])
            {
                if (ECPropertyPane.IsHidden (first.Property))
                    continue;
                List<IECPropertyValue> values = new List<IECPropertyValue> ();
                foreach (IECInstance instance in instances)
                {
                    IECPropertyValue value = instance[first.AccessString];
                    if (null != value)
                        values.Add (value);
                }
                if (values.Count != instances.Count)
                    continue;
                bool readOnly = false;
                bool hide = false;
                foreach (IECPresentationFilter filter in m_filters)
                {
                    PresentationFilterReturnValue answer = filter.FilterProperty (m_requestor, m_requestor, "none", string.Empty, m_stateFileName, first, m_listSet);
                    hide |= PresentationFilterReturnValue.Hide == answer;
                    readOnly |= PresentationFilterReturnValue.Disable == answer;
                }
                if (hide)
                    continue;
                object categoryValue;
                IECInstance category = first.Property.Attributes.TryGetValue ("Category", out categoryValue) ? categoryValue as IECInstance : null;
                string name = null == category ? string.Empty : category["Name"].StringValue;
                ECCategoryTypeDescriptor descriptor = categories.Find (c => c.Name == name);
                if (null == descriptor)
                {
                    descriptor = null == category ? new ECCategoryTypeDescriptor (name, string.Empty, int.MaxValue) : new ECCategoryTypeDescriptor (name, category["DisplayLabel"].StringValue, category["Priority"].IntValue);
                    categories.Add (descriptor);
                }
                descriptor.Properties.Add (new ECMultiInstancePropertyDescriptor (readOnly, values.ToArray ()));
            }
            List<ECCategoryTypeDescriptor> sorted = new List<ECCategoryTypeDescriptor> (categories);
            sorted.Sort ((a, b) => b.Priority != a.Priority ? b.Priority.CompareTo (a.Priority) : categories.IndexOf (a).CompareTo (categories.IndexOf (b)));
            return sorted;
        }

        /// <summary>The converter the grid shows the value with; the context is the value's descriptor.</summary>
        public static TypeConverter GetTypeConverter (IECPropertyValue propertyValue, out ITypeDescriptorContext context)
        {
            ECMultiInstancePropertyDescriptor descriptor = new ECMultiInstancePropertyDescriptor (false, propertyValue);
            context = new PropertyValueContext (descriptor);
            return descriptor.Converter;
        }

        private class PropertyValueContext : ITypeDescriptorContext
        {
            public PropertyValueContext (PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public void OnComponentChanged () { }
            public bool OnComponentChanging () { return true; }
            public object GetService (System.Type serviceType) { return null; }
        }

        /// <summary>The (first) property value a descriptor of this adapter shows; null for another descriptor.</summary>
        public static IECPropertyValue GetPropertyValueFromPropertyDescriptor (PropertyDescriptor propertyDescriptor)
        {
            ECEnumerablePropertyDescriptor descriptor = propertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null != descriptor)
                foreach (IECPropertyValue value in descriptor)
                    return value;
            return null;
        }
    }
}
