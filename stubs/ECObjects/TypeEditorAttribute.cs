// Stand-in for the EC property pane: registers an editor (through its mapping type) for values of a type.
using System;

namespace Bentley.ECObjects.UI
{
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public class TypeEditorAttribute : Attribute
    {
        private readonly Type m_valueType;
        private readonly Type m_mappingType;

        public TypeEditorAttribute (Type valueType, Type mappingType)
        {
            m_valueType = valueType;
            m_mappingType = mappingType;
        }

        public Type ValueType
        {
            get { return m_valueType; }
        }

        public Type MappingType
        {
            get { return m_mappingType; }
        }
    }
}
