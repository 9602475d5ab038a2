/*
 * Exposes a DPoint3d property and its X, Y and Z coordinates as property values.
 * LightweightPoint3dType creates LightweightPoint3dValue objects and forwards reads and writes to
 * a getter and an optional setter delegate, both of which take the point by reference. String and
 * native writes are validated through the property value before the setter runs. Indexing a
 * LightweightPoint3dValue with "X", "Y" or "Z" returns a Point3dComponentValue. That object holds
 * only the parent and a component number, and handles each read and write of one coordinate as a
 * double through DoubleValue.
 */
using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Geometry;

namespace Bentley.ECObjects.Lightweight
{
    [Serializable()]
    partial class Point3dComponentValue : Bentley.ECObjects.Instance.IECPropertyValue
    {
        /// <summary>
        /// One-based coordinate number: 1, 2 and 3 select the X, Y and Z suffixes in AccessString.
        /// </summary>
        int m_componentIndex;
        Bentley.ECObjects.Instance.IECPropertyValue m_pointValue;
        public Point3dComponentValue(Bentley.ECObjects.Instance.IECPropertyValue pointValue, int componentIndex)
        {
            // Checks the parent's Type, not the value object: it must be a primitive type whose
            // NativeCLRType is DPoint3d, as LightweightPoint3dType reports. Anything else throws
            // UnsupportedOperation.
            IECPrimitiveType ver = pointValue.Type as IECPrimitiveType;
            if (null != ver && ver.NativeCLRType == typeof(DPoint3d))
                {
                m_pointValue = pointValue;
                m_componentIndex = componentIndex;
                }
            else
                {
                throw new ECObjectsException.UnsupportedOperation("MustBePoint");
                }
        }
        /// <summary>
        /// Always the double type, because each coordinate is one number.
        /// </summary>
        public virtual Bentley.ECObjects.Schema.IECType Type { get { return Bentley.ECObjects.ECObjects.DoubleType; } }

        public virtual Bentley.ECObjects.Schema.IECProperty Property { get { return m_pointValue.Property; } }

        /// <summary>
        /// Taken from the parent; assignments are ignored, which is why Clone moves the parent
        /// instead.
        /// </summary>
        public virtual Bentley.ECObjects.Instance.IECValueContainer Container
            {
            get { return m_pointValue.Container; }
            set { }// can't change
                }

        public virtual void SetArrayIndex(int arrayIndex)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECInstance Instance { get { return m_pointValue.Instance; } }

        public virtual Bentley.ECObjects.Instance.IECValueContainer ContainedValues { get { return null; } }

        public virtual bool IsPrimitive { get { return true; } }
        public virtual bool IsStruct { get { return false; } }
        public virtual bool IsArray { get { return false; } }

        public virtual bool IsReadOnly { get { return m_pointValue.IsReadOnly; } }

        public virtual string XmlStringValue
            {
            get
                {
                double d = this.DoubleValue;
                // Invariant culture with the round-trip format, so 0.1 gives "0.1" in any culture
                // and parses back to the same double.
                return d.ToString("r", System.Globalization.NumberFormatInfo.InvariantInfo); // round trip, maximum precision!
                }
            set { this.StringValue = value; }
            }

        public virtual string StringValue
            {
            get
                {
                double d = this.DoubleValue;
                // The "f" format uses the current culture and its default decimal count, so with
                // two decimals 1.23456 gives "1.23"; this form can lose precision that
                // XmlStringValue keeps.
                return d.ToString("f");
                }
            set
                {
                // Parsing is done by ECObjects.StringToDouble, and the XmlStringValue setter ends
                // up here too.
                this.DoubleValue = ECObjects.StringToDouble(value);
                }
            }

        public virtual bool TryGetStringValue(out string stringValue)
            {
            if (IsNull)
                {
                stringValue = null;
                return false;
                }

            // Formats the same way as the StringValue getter, once the null check has passed.
            double val = this.DoubleValue;
            stringValue = val.ToString("f");
            return true;
            }

        public virtual int IntValue
            {
            get
                {
                double val = this.DoubleValue;
                // Inclusive bounds: 2147483647.0 converts, while 3e9 throws CantConvert, and NaN
                // fails both tests and also throws. Values in range truncate toward zero, so -2.7
                // gives -2.
                if (val <= Int32.MaxValue && val >= Int32.MinValue)
                    return (int)val;
                throw new ECObjectsException.CantConvert("Double", "Int");
                }
            set { this.DoubleValue = value; }
            }

        public virtual bool TryGetIntValue(out int intValue)
            {
            if (IsNull)
                {
                intValue = 0;
                return false;
                }

            // Same range test as IntValue, but input out of range returns false with 0 instead of
            // throwing.
            double val = this.DoubleValue;
            if (val <= Int32.MaxValue && val >= Int32.MinValue)
                {
                intValue = (int)val;
                return true;
                }

            intValue = 0;
            return false;
            }

        public virtual object NativeValue
            {
            get { return this.DoubleValue; }
            // Unboxing needs an exact boxed double: a boxed int or float throws
            // InvalidCastException, and null throws NullReferenceException.
            set { this.DoubleValue = (double) value; }
            }

        public virtual bool TryGetNativeValue(out object nativeValue)
            {
            if (IsNull)
                {
                nativeValue = null;
                return false;
                }

            nativeValue = this.DoubleValue;
            return true;
            }

        public virtual bool TryGetDoubleValue(out double doubleValue)
            {
            if (IsNull)
                {
                doubleValue = 0;
                return false;
                }

            doubleValue = this.DoubleValue;
            return true;
            }

        /// <summary>
        /// Null only when the whole point is null; the TryGet methods then return false, and
        /// SetToNull below does nothing.
        /// </summary>
        public virtual bool IsNull { get { return m_pointValue.IsNull; } }

        public virtual bool IsAlwaysNull { get { return false; } }

        public virtual void SetToNull()
            {
            }

        public virtual string AccessString
            {
            get
                {
                string append = null;
                // For component 1 and a parent access string such as Origin, the result is
                // "Origin.X"; any other number leaves the parent string as it is.
                switch (m_componentIndex)
                    {
                    case 1: append = "X"; break;
                    case 2: append = "Y"; break;
                    case 3: append = "Z"; break;
                    }

                if (null != append)
                    return String.Format("{0}.{1}", m_pointValue.AccessString, append);
                else
                    return m_pointValue.AccessString;
                }
            }
        /// <summary>
        /// Fixed at -1, because a coordinate is not itself an array member; SetArrayIndex also
        /// ignores its argument.
        /// </summary>
        public virtual int ArrayIndex { get { return -1; } }


        public virtual void Dump(System.IO.TextWriter output, string linePrefix)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECPropertyValue Clone(Bentley.ECObjects.Instance.IECValueContainer container)
            {
            // MemberwiseClone keeps the component number. The Container assignment is a no-op, so
            // the parent is cloned into the target container and the copy reads through that
            // clone.
            Point3dComponentValue newVal = (Point3dComponentValue)this.MemberwiseClone();
            newVal.Container = container;
            newVal.m_pointValue = m_pointValue.Clone(container);
            return newVal;
            }
        };

    /// <summary>
    /// Value object for one DPoint3d property or array member; data access comes from
    /// LightweightValue, and the indexer adds coordinate lookup.
    /// </summary>
    class LightweightPoint3dValue : LightweightValue, Bentley.ECObjects.Instance.IECPrimitiveStructValue
        {
        public LightweightPoint3dValue(IECLightweightContainer container, LightweightProperty property, int arrayIndex)
            : base(container, property, arrayIndex)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECPropertyValue this[string accessString]
            {
            get
                {
                int componentIndex = 0;
                // Each test is an exact one-letter match in either case. Every call builds a fresh
                // component wrapper, and any other string returns null.
                if (accessString.Equals("X") || accessString.Equals("x"))
                    {
                    componentIndex = 1;
                    }
                if (accessString.Equals("Y") || accessString.Equals("y"))
                    {
                    componentIndex = 2;
                    }
                if (accessString.Equals("Z") || accessString.Equals("z"))
                    {
                    componentIndex = 3;
                    }

                Point3dComponentValue val;
                if (componentIndex != 0)
                    {
                    val = new Point3dComponentValue(this, componentIndex);
                    }
                else
                    {
                    val = null;
                    }

                return val;
                }
            }
        };

    class LightweightPoint3dType : LightweightPrimitiveType
        {
        /// <summary>
        /// The getter fills a point supplied by the caller, passed by reference, instead of
        /// returning one.
        /// </summary>
        public delegate void ValueDelegate(ref DPoint3d value, object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue);

        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, ref DPoint3d value);

        /// <summary>
        /// Required reader, checked only by a debug assertion; the setter may be null, and then
        /// every write throws ReadOnly.
        /// </summary>
        ValueDelegate m_getDelegate;
        SetDelegate m_setDelegate;

        public LightweightPoint3dType(ValueDelegate getter, SetDelegate setter)
            : base("point3d")
            {
            m_getDelegate = getter;
            m_setDelegate = setter;
            System.Diagnostics.Debug.Assert(null != getter); // we always want to be able to get at least
            }

        public override Bentley.ECObjects.Instance.IECPropertyValue CreateValue(Bentley.ECObjects.Schema.IECProperty property, Bentley.ECObjects.Instance.IECValueContainer container)
            {
            // Index -1 marks a value that is not an array member; an as cast on an object of the
            // wrong kind passes null to the base.
            return new LightweightPoint3dValue(container as IECLightweightContainer, property as LightweightProperty, -1);
            }

        public override Bentley.ECObjects.Instance.IECPropertyValue CreateArrayMember(Bentley.ECObjects.Instance.IECArrayValue owningArray, int arrayIndex)
            {
            return new LightweightPoint3dValue(owningArray as IECLightweightContainer, owningArray.Property as LightweightProperty, arrayIndex);
            }

        /// <summary>
        /// Matches the check in the Point3dComponentValue constructor, so values of this type can
        /// be split into coordinates.
        /// </summary>
        public override System.Type NativeCLRType { get { return typeof(DPoint3d); } }

        public override string GetStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            // The getter writes into a freshly constructed point, so any field it leaves unset
            // keeps the value that new DPoint3d() gives.
            DPoint3d value = new DPoint3d();
            m_getDelegate(ref value, instanceData, propData, arrayIndex, propValue);
            // Composite format in the current culture, with the three coordinates separated by
            // commas, for display.
            return String.Format("{0},{1},{2}", value.x, value.y, value.z);
            }

        public override string GetXmlStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            DPoint3d value = new DPoint3d();
            m_getDelegate(ref value, instanceData, propData, arrayIndex, propValue);
            // Invariant round-trip formatting, so a point (1.5, 2, -0.25) becomes "1.5,2,-0.25".
            return String.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0:r},{1:r},{2:r}", value.x, value.y, value.z);
            }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            DPoint3d retval = new DPoint3d();
            m_getDelegate(ref retval, instanceData, propData, arrayIndex, propValue);
            return retval;
            }

        public override void SetStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, string value)
            {
            // The read-only check comes first, so a property without a setter fails before any
            // parse.
            if (null == m_setDelegate)
                throw new ECObjectsException.ReadOnly(propValue);

            DPoint3d point = new DPoint3d();
            ECObjects.StringToPoint(out point, value);
            // Validation runs before the setter, so any exception it raises stops the write before
            // the setter is reached.
            propValue.Validate(point);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, ref point);
            }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, int value)
            {
            // One number cannot fill a point, so int and double writes always throw CantConvert.
            throw new ECObjectsException.CantConvert("int", "point");
            }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, double value)
            {
            throw new ECObjectsException.CantConvert("double", "point");
            }

        public override void SetNativeValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, object value)
            {
            if (null == m_setDelegate)
                throw new ECObjectsException.ReadOnly(propValue);

            // The raw object is validated first, and the cast then throws InvalidCastException for
            // anything that is not a DPoint3d. The local copy is passed by reference because the
            // delegate signature requires ref.
            propValue.Validate(value);
            DPoint3d val = (DPoint3d)value;
            m_setDelegate(instanceData, propData, arrayIndex, propValue, ref val);
            }
        }
    }
