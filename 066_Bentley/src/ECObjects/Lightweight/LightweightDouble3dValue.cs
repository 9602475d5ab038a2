/*
 * Exposes the X, Y and Z parts of a Double3d property as separate double-typed property values.
 * LightweightDouble3dType is the type object: it creates LightweightDouble3dValue objects and
 * turns reads and writes into calls on a getter and an optional setter delegate given at
 * construction. Indexing a LightweightDouble3dValue with "X", "Y" or "Z" builds a Double3dSubValue
 * that stores no number of its own. Each read pulls the whole Double3d from the parent value and
 * picks one component. Each write replaces one component and writes the whole triple back through
 * the parent.
 */
using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.ECObjects.Lightweight
{
    /// <summary>
    /// Wraps a parent property value and one component position from 1 to 3; reads, writes, null
    /// tests and read-only tests all go to that parent.
    /// </summary>
    [Serializable()]
    class Double3dSubValue : Bentley.ECObjects.Instance.IECPropertyValue
    {
        /// <summary>
        /// One-based position: 1, 2 and 3 select Double3d entries 0, 1 and 2 and the XAccessString,
        /// YAccessString and ZAccessString suffixes.
        /// </summary>
        int m_subIndex;
        /// <summary>
        /// The parent value holding the whole Double3d that this object reads from and writes into.
        /// </summary>
        Bentley.ECObjects.Instance.IECPropertyValue m_propValue;
        public Double3dSubValue(Bentley.ECObjects.Instance.IECPropertyValue propValue, int subIndex)
        {
            // The parent is accepted only when the value object itself is an IECPrimitiveType
            // whose NativeCLRType is the interop Point3d; anything else throws
            // UnsupportedOperation, and the index is not range-checked here.
            IECPrimitiveType ver = propValue as IECPrimitiveType;
            if (null != ver && ver.NativeCLRType == typeof(Interop.MicroStationDGN.Point3d))
                {
                m_propValue = propValue;
                m_subIndex = subIndex;
                }
            else
                {
                throw new ECObjectsException.UnsupportedOperation("MustBePoint");
                }
        }
        /// <summary>
        /// Always reports the double type, because a component is one number even though the parent
        /// holds three.
        /// </summary>
        public virtual Bentley.ECObjects.Schema.IECType Type { get { return Bentley.ECObjects.ECObjects.DoubleType; } }

        public virtual Bentley.ECObjects.Schema.IECProperty Property { get { return m_propValue.Property; } }

        /// <summary>
        /// Taken from the parent; the setter ignores its argument, so Clone moves a sub-value by
        /// cloning the parent instead.
        /// </summary>
        public virtual Bentley.ECObjects.Instance.IECValueContainer Container
            {
            get { return m_propValue.Container; }
            set { }// can't change
                }

        /// <summary>
        /// Does nothing, and ArrayIndex stays -1: a component is not itself an array member,
        /// whatever the parent's index.
        /// </summary>
        public virtual void SetArrayIndex(int arrayIndex)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECInstance Instance { get { return m_propValue.Instance; } }

        public virtual Bentley.ECObjects.Instance.IECValueContainer ContainedValues { get { return null; } }

        public virtual bool IsPrimitive { get { return true; } }
        public virtual bool IsStruct { get { return false; } }
        public virtual bool IsArray { get { return false; } }

        public virtual bool IsReadOnly { get { return m_propValue.IsReadOnly; } }

        public virtual string XmlStringValue
            {
            get
                {
                DoubleEx d = (DoubleEx)NativeValue;
                return d.ToString("r"); // round trip, maximum precision!
                }
            // Writes go through StringValue, so the XML and display forms are both parsed by the
            // DoubleEx string constructor.
            set { this.StringValue = value; }
            }

        public virtual string StringValue
            {
            get
                {
                DoubleEx d = (DoubleEx)NativeValue;
                return d.ToString("f");
                }
            set
                {
                // The parsed DoubleEx is stored through NativeValue, which replaces just this
                // component of the triple.
                this.NativeValue = new DoubleEx(value);
                }
            }

        public virtual bool TryGetStringValue(out string stringValue)
            {
            if (IsNull)
                {
                stringValue = null;
                return false;
                }

            stringValue = this.StringValue;
            return true;
            }

        public virtual int IntValue
            {
            // The cast truncates toward zero, so 2.7 gives 2 and -2.7 gives -2; unlike
            // TryGetIntValue, no range test is made here.
            get { return (int)this.DoubleValue; }
            // The int widens to double and is stored through the DoubleValue setter.
            set { this.DoubleValue = value; }
            }

        public virtual bool TryGetIntValue(out int intValue)
            {
            if (IsNull)
                {
                intValue = 0;
                return false;
                }

            double val = this.DoubleValue;
            // Both bounds are inclusive, so 2147483647.0 passes and 3e9 fails; NaN fails both
            // comparisons and also returns false.
            if (val <= Int32.MaxValue && val >= Int32.MinValue)
                {
                intValue = (int)val;
                return true;
                }

            intValue = 0;
            return false;
            }

        public virtual double DoubleValue
            {
            get
                {
                DoubleEx d = (DoubleEx)NativeValue;
                // Unwraps the plain double from the DoubleEx that NativeValue returns for this
                // component.
                return d.NativeValue;
                }
            set
                {
                this.NativeValue = new DoubleEx(value);
                }
            }

        public virtual object NativeValue
            {
            get
                {
                // The getter and setter only act for indexes 1 to 3; any other index reads as an
                // empty DoubleEx, and a write is silently dropped.
                System.Diagnostics.Debug.Assert(m_subIndex >= 1 && m_subIndex <= 3);
                if (m_subIndex >= 1 && m_subIndex <= 3)
                    {
                    // The parent's full triple is fetched on every read, and index 2 selects entry
                    // 1, so for a triple (4, 5, 6) it reads 5.
                    Double3d val = (Double3d)m_propValue.NativeValue;
                    return val[m_subIndex - 1];
                    }
                else
                    {
                    return new DoubleEx();
                    }
                }
            set
                {
                System.Diagnostics.Debug.Assert(m_subIndex >= 1 && m_subIndex <= 3);
                if (m_subIndex >= 1 && m_subIndex <= 3)
                    {
                    DoubleEx newValue;
                    // Only an exact double or DoubleEx is accepted, because GetType equality
                    // rejects derived types; any other type, such as a boxed int, returns without
                    // writing.
                    if (value.GetType() == typeof(double))
                        {
                        newValue = new DoubleEx((double)value);
                        }
                    else if (value.GetType() == typeof(DoubleEx))
                        {
                        newValue = (DoubleEx)value;
                        }
                    else
                        {
                        return;
                        }
                    // Read-modify-write: the whole triple is fetched, one entry is replaced and
                    // the triple is assigned back, which keeps the other two components and lets
                    // the parent pass the change to its storage.
                    Double3d val = (Double3d)m_propValue.NativeValue;
                    val[m_subIndex - 1] = newValue;
                    m_propValue.NativeValue = val;
                    }
                }
            }

        public virtual bool TryGetNativeValue(out object nativeValue)
            {
            if (IsNull)
                {
                nativeValue = null;
                return false;
                }

            nativeValue = this.NativeValue;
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
        /// Nullness comes from the parent, so if the whole Double3d is null, each component is null
        /// and the TryGet methods return false with a default out value.
        /// </summary>
        public virtual bool IsNull { get { return m_propValue.IsNull; } }

        public virtual bool IsAlwaysNull { get { return false; } }

        /// <summary>
        /// Has no effect; IsNull keeps reporting whatever the parent reports.
        /// </summary>
        public virtual void SetToNull()
            {
            }

        public virtual string AccessString
            {
            get
                {
                string append = null;
                // Appends a component suffix to the parent path: for index 3 and a parent access
                // string P, the result is P, a dot, then Double3d.ZAccessString. An index outside
                // 1 to 3 returns the parent string unchanged.
                switch (m_subIndex)
                    {
                    case 1: append = Double3d.XAccessString; break;
                    case 2: append = Double3d.YAccessString; break;
                    case 3: append = Double3d.ZAccessString; break;
                    }

                if (null != append)
                    return String.Format("{0}.{1}", m_propValue.AccessString, append);
                else
                    return m_propValue.AccessString;
                }
            }
        public virtual int ArrayIndex { get { return -1; } }

        /// <summary>
        /// Checks a proposed component by building the full triple it would produce and passing
        /// that to the parent's Validate; nothing is assigned back, and a value of an unaccepted
        /// type returns without any check.
        /// </summary>
        public virtual void Validate(object value)
            {
            System.Diagnostics.Debug.Assert(m_subIndex >= 1 && m_subIndex <= 3);
            if (m_subIndex >= 1 && m_subIndex <= 3)
                {
                DoubleEx newValue;
                if (value.GetType() == typeof(double))
                    {
                    newValue = new DoubleEx((double)value);
                    }
                else if (value.GetType() == typeof(DoubleEx))
                    {
                    newValue = (DoubleEx)value;
                    }
                else
                    {
                    return;
                    }
                Double3d val = (Double3d)m_propValue.NativeValue;
                val[m_subIndex - 1] = newValue;
                m_propValue.Validate(val);
                }
            }

        public virtual void Dump(System.IO.TextWriter output, string linePrefix)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECPropertyValue Clone(Bentley.ECObjects.Instance.IECValueContainer container)
            {
            // MemberwiseClone copies the index. The Container assignment has no effect because
            // that setter is empty, so the copy is tied to the new container by cloning the parent
            // into it and pointing m_propValue at that clone.
            Double3dSubValue newVal = (Double3dSubValue)this.MemberwiseClone();
            newVal.Container = container;
            newVal.m_propValue = m_propValue.Clone(container);
            return newVal;
            }
        };

    /// <summary>
    /// Value object for one Double3d property or array member; storage access comes from the
    /// LightweightValue base, and this class adds only the X, Y and Z lookup.
    /// </summary>
    class LightweightDouble3dValue : LightweightValue, Bentley.ECObjects.Instance.IECPrimitiveStructValue
        {
        public LightweightDouble3dValue(IECLightweightContainer container, LightweightProperty property, int arrayIndex)
            : base(container, property, arrayIndex)
            {
            }

        public virtual Bentley.ECObjects.Instance.IECPropertyValue this[string accessString]
            {
            get
                {
                int subIndex = 0;
                // Each test is an exact one-letter match in either case. The three tests are not
                // chained with else, but a string can equal only one letter, so at most one index
                // is set.
                if (accessString.Equals("X") || accessString.Equals("x"))
                    {
                    subIndex = 1;
                    }
                if (accessString.Equals("Y") || accessString.Equals("y"))
                    {
                    subIndex = 2;
                    }
                if (accessString.Equals("Z") || accessString.Equals("z"))
                    {
                    subIndex = 3;
                    }

                Double3dSubValue val;
                if (subIndex != 0)
                    {
                    // A new sub-value is built on each lookup and wraps this object; it holds no
                    // number of its own, so it always sees the current triple.
                    val = new Double3dSubValue(this, subIndex);
                    }
                else
                    {
                    // Any other access string, such as "X1" or " x", gives null rather than an
                    // exception.
                    val = null;
                    }

                return val;
                }
            }
        };

    /// <summary>
    /// Primitive type named Double3d whose values are held outside this class: each get and set is
    /// forwarded to the delegates, with the instance data, property data and array index passed
    /// through unchanged.
    /// </summary>
    class LightweightDouble3dType : LightweightPrimitiveType
        {
        public delegate Double3d ValueDelegate(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue);

        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, Double3d value);

        /// <summary>
        /// Required reader; the constructor checks it only with a debug assertion.
        /// </summary>
        ValueDelegate m_getDelegate;
        /// <summary>
        /// Optional writer; when it is null, SetStringValue throws ReadOnly.
        /// </summary>
        SetDelegate m_setDelegate;

        public LightweightDouble3dType(ValueDelegate getter, SetDelegate setter)
            : base("Double3d")
            {
            m_getDelegate = getter;
            m_setDelegate = setter;
            System.Diagnostics.Debug.Assert(null != getter); // we always want to be able to get at least
            }

        public override Bentley.ECObjects.Instance.IECPropertyValue CreateValue(Bentley.ECObjects.Schema.IECProperty property, Bentley.ECObjects.Instance.IECValueContainer container)
            {
            // Index -1 marks a value that is not an array member; an as cast on a container or
            // property of another kind gives null, and that null is passed on to the base.
            return new LightweightDouble3dValue(container as IECLightweightContainer, property as LightweightProperty, -1);
            }

        public override Bentley.ECObjects.Instance.IECPropertyValue CreateArrayMember(Bentley.ECObjects.Instance.IECArrayValue owningArray, int arrayIndex)
            {
            // The owning array serves as the container, and the member shares the array's
            // property.
            return new LightweightDouble3dValue(owningArray as IECLightweightContainer, owningArray.Property as LightweightProperty, arrayIndex);
            }

        /// <summary>
        /// Reports the interop Point3d, which is the type Double3dSubValue checks for on its
        /// parent.
        /// </summary>
        public override System.Type NativeCLRType { get { return typeof(Point3d); } }

        public override string GetStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            // A null from the getter is replaced by a new Double3d, so none of the three reads
            // returns null.
            Double3d value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (null == value)
                value = new Double3d();
            return value.ToString();
            }

        public override string GetXmlStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            Double3d value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (null == value)
                value = new Double3d();
            // Uses Double3d's round-trip format, where GetStringValue uses its default ToString.
            return value.ToString("r");
            }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
            {
            Double3d value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (null == value)
                value = new Double3d();
            return value;
            }

        public override void SetStringValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, string value)
            {
            if (null == m_setDelegate)
                throw new ECObjectsException.ReadOnly(propValue);

            // Parsing is left to the Double3d string constructor and happens after the read-only
            // check, so a property without a setter throws ReadOnly before any parse.
            Double3d d = new Double3d(value);
            
            m_setDelegate(instanceData, propData, arrayIndex, propValue, d);
            }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, int value)
            {
            // One number cannot fill three components, so int and double writes always throw
            // CantConvert.
            throw new ECObjectsException.CantConvert("int", "Double3d");
            }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, double value)
            {
            throw new ECObjectsException.CantConvert("double", "Double3d");
            }

        }
    };
