using Bentley.DGNECPlugin;

namespace PrintOrganizer.PropertyPublishingEditor
{
    /// <summary>
    /// Contains information for a property of a schema class
    /// </summary>
    internal sealed class ClassProperty
    {
        private string      m_name;
        private string      m_displayLabel;
        private SchemaClass m_parent;
        private bool        m_isSelected;

        /// <summary>
        /// Constructor for ClassProperty.
        /// </summary>
        /// <param name="name">IN - name of the property.</param>
        /// <param name="isSelected">IN - whether the property is selected.</param>
        /// <param name="parent">IN - class owning the property.</param>
        public ClassProperty(string name, bool isSelected, SchemaClass parent)
        {
            m_name = name;
            m_displayLabel = string.Empty;
            m_parent = parent;
            m_isSelected = isSelected;
        }

        public ClassProperty(string name, SchemaClass parent)
        {
            m_name = name;
            m_displayLabel = string.Empty;
            m_parent = parent;
            m_isSelected = false;
        }

        
        public string DisplayLabel
        {
            get { return m_displayLabel; }
            set { m_displayLabel = value; }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                // Every assignment marks the document dirty, even when the value is unchanged; the
                // parent must be non-null to set this, and classes read from a filter file have a
                // null document.
                m_parent.PropertySelectionChanged();
            }
        }

        public string Name { get { return m_name; } }
        public SchemaClass SchemaClass { get { return m_parent; } }
    }
}
