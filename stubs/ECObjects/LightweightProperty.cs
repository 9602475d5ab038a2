// Stand-in for the EC object framework: a property of a lightweight class; its data tells the type's delegates
// which of the owner's values it is.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightProperty : ECProperty
    {
        private readonly object m_propertyData;

        public LightweightProperty (string name, LightweightPrimitiveType type, object propertyData) : base (name, type)
        {
            m_propertyData = propertyData;
        }

        public LightweightProperty (string name, IECLightweightType type, object propertyData) : base (name, type)
        {
            m_propertyData = propertyData;
        }

        public object PropertyData
        {
            get { return m_propertyData; }
        }
    }
}
