// Stand-in for the EC property pane: registers a converter (through its mapping type) for values of a type.
using System;

namespace Bentley.ECObjects.UI
{
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public class TypeConverterAttribute : Attribute
    {
        private readonly Type m_mappingType;
        private readonly Type m_valueType;

        public TypeConverterAttribute (Type mappingType, Type valueType)
        {
            m_mappingType = mappingType;
            m_valueType = valueType;
        }

        public Type MappingType
        {
            get { return m_mappingType; }
        }

        public Type ValueType
        {
            get { return m_valueType; }
        }
    }
}
