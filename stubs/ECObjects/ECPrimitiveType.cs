// Stand-in for the EC object framework: a primitive property type and the .NET type of its values.
using System;

namespace Bentley.ECObjects.Schema
{
    public class ECPrimitiveType : ECType, IECPrimitiveType
    {
        private readonly string m_name;
        private readonly Type m_valueType;

        public ECPrimitiveType (string name, Type valueType)
        {
            m_name = name;
            m_valueType = valueType;
        }

        /// <summary>Types have no label of their own: the name.</summary>
        public string DisplayLabel
        {
            get { return Name; }
        }

        public string Name
        {
            get { return m_name; }
        }

        /// <summary>The .NET type a value of this type is held as; null for a type the framework does not convert.</summary>
        public Type ValueType
        {
            get { return m_valueType; }
        }

        Type IECPrimitiveType.NativeCLRType
        {
            get { return m_valueType; }
        }

        public override string ToString ()
        {
            return m_name;
        }
    }
}
