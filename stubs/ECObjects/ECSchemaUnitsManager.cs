// Stand-in for the EC units support: the unit of a property value, from the property's UnitSpecification custom
// attribute (member UnitName).
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Units.Core;

namespace Bentley.ECObjects.Units
{
    public class ECSchemaUnitsManager
    {
        private static readonly Dictionary<IECSchema, ECSchemaUnitsManager> s_managers = new Dictionary<IECSchema, ECSchemaUnitsManager> ();

        public static ECSchemaUnitsManager GetManagerForSchema (IECSchema schema)
        {
            lock (s_managers)
            {
                ECSchemaUnitsManager manager;
                if (!s_managers.TryGetValue (schema, out manager))
                    s_managers[schema] = manager = new ECSchemaUnitsManager ();
                return manager;
            }
        }

        /// <summary>The unit the value's property names; null when it names none or an unknown one.</summary>
        public Unit GetUnit (IECPropertyValue propertyValue)
        {
            IECProperty property = null == propertyValue ? null : propertyValue.Property;
            IECInstance specification = null == property ? null : property.GetCustomAttributes ("UnitSpecification");
            IECPropertyValue unitName = null == specification ? null : specification["UnitName"];
            return null == unitName || unitName.IsNull ? null : StandardUnits.Find (unitName.StringValue);
        }
    }
}
