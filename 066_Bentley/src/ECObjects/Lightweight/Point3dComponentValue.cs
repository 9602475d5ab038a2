using Bentley.ECObjects.Instance;
using Bentley.Geometry;

namespace Bentley.ECObjects.Lightweight
{
    partial class Point3dComponentValue
    {
        /// <summary>
        /// The x, y or z of the wrapped point for index 1, 2 or 3; a write replaces the whole point with that
        /// component changed.
        /// </summary>
        public virtual double DoubleValue
            {
            get
                {
                DPoint3d point = (DPoint3d)m_pointValue.NativeValue;
                switch (m_componentIndex)
                    {
                    case 1: return point.x;
                    case 2: return point.y;
                    case 3: return point.z;
                    }
                return 0.0;
                }
            set
                {
                DPoint3d point = (DPoint3d)m_pointValue.NativeValue;
                switch (m_componentIndex)
                    {
                    case 1: point.x = value; break;
                    case 2: point.y = value; break;
                    case 3: point.z = value; break;
                    default: return;
                    }
                m_pointValue.NativeValue = point;
                }
            }

        /// <summary>
        /// Only numbers can be held by a component.
        /// </summary>
        public virtual void Validate(object value)
            {
            if (null != value && !(value is double) && !(value is int))
                throw new ECObjectsException.CantConvert(value.GetType().Name, "double");
            }
    }
}
