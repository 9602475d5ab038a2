/*
 * Wraps a coordinate-system reference as a value object and exposes it as a lightweight EC
 * property type. The reference is made of a kind, a display text and an optional element. BaseCS
 * holds these three values as set at construction and defines equality and hashing over them.
 * LightweightBaseCSType reads and writes BaseCS values only through the getter and setter
 * delegates given to its constructor, passing along the instance data, property data and array
 * index it receives. Reads return the BaseCS or its text, the only write that can succeed is
 * SetNativeValue with a BaseCS, and a missing setter makes every write throw ReadOnly.
 */
namespace Bentley.ECObjects.Lightweight
{
    using System;

    using Bentley.Internal.MicroStation.Elements;
    using Bentley.ECObjects.Instance;

    internal class BaseCS
    {
        /// <summary>
        /// Fields are set only in the constructor and never change, so Equals and GetHashCode give
        /// stable results for an instance.
        /// </summary>
        CSType m_type;
        string m_text;
        Bentley.Internal.MicroStation.Elements.Element m_element;

        public string Text
        {
            get { return m_text; }
        }

        public CSType Type
        {
            get { return m_type; }
        }

        public Element Element
        {
            get { return m_element; }
        }


        public BaseCS(CSType type, string text, Element element)
        {
            m_type = type;
            m_text = text;
            m_element = element;
        }

        /// <summary>
        /// Two definitions are equal when their kinds match, their elements are both null or equal
        /// by Element.Equals, and their texts are both null or equal by case-sensitive ordinal
        /// comparison; any object that is not a BaseCS, null included, gives false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;

            BaseCS thatDefinition = obj as BaseCS;
            if (null != thatDefinition)
            {
                // Kind is compared first, so an Acs and a Wcs with the same element and text are
                // unequal.
                if (m_type != thatDefinition.m_type)
                    return false;

                // Tests element equality then
                // string equality
                Element thisElement = m_element;
                // These two checks leave only the both-null and both-present cases for the element
                // comparison below.
                if (null == thisElement && null != thatDefinition.m_element)
                    return false;

                if (null != thisElement && null == thatDefinition.m_element)
                    return false;

                if (null != thisElement)
                {
                    Element thatElement = thatDefinition.m_element;
                    if (null != thatElement)
                    {
                        Element thatId = thatElement;
                        if (!thisElement.Equals(thatId))
                            return false;
                    }
                }

                // Null text equals only null text; an empty string does not equal null.
                if (null == m_text)
                {
                    if (null != thatDefinition.m_text)
                        return false;
                }
                else
                {
                    if (null == thatDefinition.m_text)
                        return false;

                    if (null != m_text)
                    {
                        if (null != thatDefinition.m_text)
                        {
                            string thatString = thatDefinition.m_text;
                            if (!m_text.Equals(thatString))
                                return false;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public override string ToString()
        {
            return m_text;
        }

        /// <summary>
        /// Equal definitions have the same element state, so both take the same branch: with an
        /// element both hash by it, and without one both share kind and text.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the element when present. Without one it combines the type and
            // text.
            if (null != m_element)
                return m_element.GetHashCode();

            return m_type.GetHashCode() ^ (null == m_text ? 0 : m_text.GetHashCode());
        }

        /// <summary>
        /// Unknown is 0, so it is also the default value of an unassigned CSType.
        /// </summary>
        public enum CSType
        {
            Unknown = 0,
            Wcs = 1,
            Acs = 2,
            Element = 3
        }
    }

    internal class LightweightBaseCSType : LightweightPrimitiveType
    {
        /// <summary>
        /// The getter must be non-null, as asserted in the constructor; a null setter marks the
        /// property read-only, and every Set method checks this first, so ReadOnly is thrown in
        /// preference to CantConvert.
        /// </summary>
        LightweightBaseCSType.ValueDelegate m_getDelegate;
        LightweightBaseCSType.SetDelegate m_setDelegate;

        public LightweightBaseCSType(LightweightBaseCSType.ValueDelegate getter, LightweightBaseCSType.SetDelegate setter)
            : base("BaseCS")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
            System.Diagnostics.Debug.Assert(null != getter);
        }

        public override System.Type NativeCLRType
        {
            get { return typeof(Element); }
        }

        /// <summary>
        /// Returns the text of the BaseCS the getter yields; a null BaseCS throws CantConvert
        /// rather than returning an empty string.
        /// </summary>
        public override string GetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            BaseCS cs = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (null != cs)
                return cs.Text;

            throw new Bentley.ECObjects.Instance.ECObjectsException.CantConvert("BaseCS", "string");
        }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getDelegate(instanceData, propData, arrayIndex, propValue);
        }

        /// <summary>
        /// Even with a setter present this always throws, and so do the int and double writes
        /// below, because no text or number can be turned into a BaseCS here.
        /// </summary>
        public override void SetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            // There is no template for this. Calling back will loop
            throw new Bentley.ECObjects.Instance.ECObjectsException.CantConvert("string", "BaseCS");
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            throw new Bentley.ECObjects.Instance.ECObjectsException.CantConvert("int", "BaseCS");
        }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            throw new Bentley.ECObjects.Instance.ECObjectsException.CantConvert("double", "BaseCS");
        }

        /// <summary>
        /// The order is read-only check, then validation when a property value is given, then the
        /// type check, so only a BaseCS instance reaches the setter delegate.
        /// </summary>
        public override void SetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            // Validates that the type is ok
            if (null != propValue)
                propValue.Validate(value);

            BaseCS cs = value as BaseCS;
            if (null == cs)
                throw new Bentley.ECObjects.Instance.ECObjectsException.CantConvert("Object^", "BaseCS");

            m_setDelegate(instanceData, propData, arrayIndex, propValue, cs);
        }

        /// <summary>
        /// The trailing four parameters are passed through unchanged from each Get and Set call.
        /// </summary>
        public delegate BaseCS ValueDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);

        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, BaseCS value);
    }
}
