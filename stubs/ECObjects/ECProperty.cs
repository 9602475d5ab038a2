// Stand-in for the EC object framework: a property of a class, with its presentation metadata.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public class ECProperty : IECProperty
    {
        private readonly string m_name;
        private readonly IECType m_type;
        private string m_displayLabel;
        private readonly Dictionary<string, object> m_attributes = new Dictionary<string, object> ();

        public ECProperty (string name, IECType type)
        {
            m_name = name;
            m_type = type;
        }

        public string Name
        {
            get { return m_name; }
        }

        public IECType Type
        {
            get { return m_type; }
        }

        public string DisplayLabel
        {
            get { return m_displayLabel ?? m_name; }
            set { m_displayLabel = value; }
        }

        public object MinimumValue { get; set; }

        public IDictionary<string, object> Attributes
        {
            get { return m_attributes; }
        }
    }
}
