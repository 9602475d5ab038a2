// Stand-in for the EC object framework: the custom attribute marking a property whose value is calculated.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Standards
{
    public class CalculatedECPropertySpecification
    {
        public CalculatedECPropertySpecification (IECInstance attribute)
        {
            IECPropertyValue value = attribute["ECExpression"];
            ECExpression = null == value || value.IsNull ? null : value.StringValue;
        }

        /// <summary>Read from the property it is set on, so the properties its expression uses can be found.</summary>
        public CalculatedECPropertySpecification (IECInstance attribute, Bentley.ECObjects.Schema.IECProperty property) : this (attribute)
        {
            m_property = property;
        }

        private readonly Bentley.ECObjects.Schema.IECProperty m_property;

        public string ECExpression { get; private set; }

        /// <summary>The properties of the holder's class the expression reads ("this.Name"); empty when the holder is not
        /// known.</summary>
        public System.Collections.Generic.List<CalculatedECPropertyRequiredPropertyAccessor> RequiredPropertyCollection
        {
            get
            {
                System.Collections.Generic.List<CalculatedECPropertyRequiredPropertyAccessor> required = new System.Collections.Generic.List<CalculatedECPropertyRequiredPropertyAccessor> ();
                if (null == m_property || null == m_property.ClassDefinition || null == ECExpression)
                    return required;
                foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches (ECExpression, @"\bthis\.(\w+)"))
                {
                    Bentley.ECObjects.Schema.IECProperty used = m_property.ClassDefinition[match.Groups[1].Value];
                    if (null != used && !required.Exists (r => r.Property == used))
                        required.Add (new CalculatedECPropertyRequiredPropertyAccessor (used));
                }
                return required;
            }
        }
    }
}
