/*
 * Holds one schema class with its ordered property list, derives the class's selection from its
 * properties, and reports property selection changes to the owning PublishingDocument by setting
 * its dirty flag.
 */
using System.Collections.Generic;

using Bentley.ECObjects.Schema;

namespace PrintOrganizer.PropertyPublishingEditor
{
    /// <summary>
    /// Class contains ECSchema information
    /// </summary>
    internal sealed class SchemaClass
    {
        private string m_name;
        private string m_displayLabel;
        private string m_schemaName;
        private List<ClassProperty> m_properties;
        /// <summary>
        /// Owner whose IsDirty is set when a property's selection changes; it is null for classes
        /// read from a file.
        /// </summary>
        private PublishingDocument m_document;

        public SchemaClass(string className, string schemaName, PublishingDocument doc)
        {
            m_name = className;
            m_displayLabel = string.Empty;
            m_schemaName = schemaName;
            m_properties = new List<ClassProperty>();
            m_document = doc;
        }

        public void AddProperty(ClassProperty property)
        {
            // Add new property to tht array of children.
            if (property != null)
                m_properties.Add(property);
        }
        
        public List<ClassProperty> Properties { get { return m_properties; } }
        public string Name { get { return m_name; } }
        public string DisplayLabel
        {
            get { return m_displayLabel; }
            set { m_displayLabel = value; }
        }
        public string SchemaName { get { return m_schemaName; } }

        public bool IsSelected
        {
            get
            {
                // A class counts as selected when any one of its properties is; example: three
                // properties with only the second selected gives true, and no properties gives
                // false.
                if (m_properties.Count == 0) return false;

                foreach (ClassProperty prop in m_properties)
                    if (prop.IsSelected)
                        return true;

                return false;
            }

            set{
                    // Assigning pushes the value to every property through its setter, so each
                    // property marks the document dirty; with no properties nothing happens.
                    if (m_properties.Count>0)
                      foreach (ClassProperty prop in m_properties)
                          prop.IsSelected = value;
               }
        }

        /// <summary>
        /// Has the same effect as assigning IsSelected.
        /// </summary>
        public void SelectAllProperties(bool select)
        {
            if (m_properties.Count > 0)
                foreach (ClassProperty prop in m_properties)
                    prop.IsSelected = select;
        }

        /// <summary>
        /// Sets IsDirty to true, should be called when a property is modified
        /// </summary>
        public void PropertySelectionChanged()
        {
            m_document.IsDirty = true;
        }
    }
}
