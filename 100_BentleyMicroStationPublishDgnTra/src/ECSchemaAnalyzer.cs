using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.PublishDgn.Common
    {
    /// <summary>
    /// Knows the classes of a set of schemas and which of them derive from which.
    /// </summary>
    public class ECSchemaAnalyzer
        {
        private readonly Dictionary<IECClass, ECClassDescriptor> m_descriptors = new Dictionary<IECClass, ECClassDescriptor> ();

        public ECSchemaAnalyzer (IECSchema[] schemas)
            {
            foreach (IECSchema schema in schemas)
                foreach (IECClass ecClass in schema.GetClasses ())
                    m_descriptors[ecClass] = new ECClassDescriptor (ecClass);
            foreach (ECClassDescriptor descriptor in m_descriptors.Values)
                {
                ECClassDescriptor baseDescriptor;
                if (null != descriptor.Class.BaseClass && m_descriptors.TryGetValue (descriptor.Class.BaseClass, out baseDescriptor))
                    baseDescriptor.DirectlyDerived.Add (descriptor);
                }
            }

        /// <summary>
        /// The descriptor of one of the analyzed classes; throws ArgumentException for any other class.
        /// </summary>
        public ECClassDescriptor GetClassDescriptor (IECClass ecClass)
            {
            ECClassDescriptor descriptor;
            if (null == ecClass || !m_descriptors.TryGetValue (ecClass, out descriptor))
                throw new ArgumentException ("Class not among the analyzed schemas: " + (null == ecClass ? "null" : ecClass.Name));
            return descriptor;
            }
        }
    }
