// Stand-in for the EC property pane's multi-instance grid: one category of properties, named and labelled.
using System.Collections.Generic;
using System.ComponentModel;

namespace Bentley.ECObjects.UI.MultiPropertyGrid
{
    public class ECCategoryTypeDescriptor : CustomTypeDescriptor, IECNamed
    {
        private readonly string m_name;
        private readonly string m_displayLabel;
        private readonly int m_priority;
        private readonly List<PropertyDescriptor> m_properties = new List<PropertyDescriptor> ();

        public ECCategoryTypeDescriptor (string name, string displayLabel, int priority)
        {
            m_name = name;
            m_displayLabel = displayLabel;
            m_priority = priority;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string DisplayLabel
        {
            get { return m_displayLabel; }
        }

        public int Priority
        {
            get { return m_priority; }
        }

        internal List<PropertyDescriptor> Properties
        {
            get { return m_properties; }
        }

        public override PropertyDescriptorCollection GetProperties ()
        {
            return new PropertyDescriptorCollection (m_properties.ToArray ());
        }

        public override PropertyDescriptorCollection GetProperties (System.Attribute[] attributes)
        {
            return GetProperties ();
        }
    }
}
