// Stand-in for the EC object framework: the value of one property. A primitive holds its value, a struct holds a
// value per member, an array holds its members.
using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public class ECPropertyValue : IECPropertyValue, IECValueContainer, IECStructArrayValue, IECStructValue, IECNamedValueContainer
    {
        private readonly IECInstance m_instance;
        private readonly IECProperty m_property;
        private readonly IECType m_type;
        private readonly string m_accessString;
        private object m_value;
        private Dictionary<string, ECPropertyValue> m_members;
        private List<ECPropertyValue> m_arrayMembers;

        private ECPropertyValue (IECInstance instance, IECProperty property, IECType type, string accessString)
        {
            m_instance = instance;
            m_property = property;
            m_type = type;
            m_accessString = accessString;
            IECClass structClass = type as IECClass;
            if (null != structClass)
            {
                m_members = new Dictionary<string, ECPropertyValue> ();
                foreach (IECProperty member in structClass)
                    m_members[member.Name] = new ECPropertyValue (instance, member, member.Type, Join (accessString, member.Name));
            }
            else if (type is ECArrayType)
                m_arrayMembers = new List<ECPropertyValue> ();
        }

        internal static ECPropertyValue CreateStruct (IECInstance instance, IECClass ecClass)
        {
            return new ECPropertyValue (instance, null, ecClass, null);
        }

        private static string Join (string prefix, string name)
        {
            return string.IsNullOrEmpty (prefix) ? name : prefix + "." + name;
        }

        public IECInstance Instance
        {
            get { return m_instance; }
        }

        public IECProperty Property
        {
            get { return m_property; }
        }

        public string AccessString
        {
            get { return m_accessString; }
        }

        public IECType Type
        {
            get { return m_type; }
        }

        /// <summary>The struct class of a struct value (an array's struct members have it too).</summary>
        public IECClass ClassDefinition
        {
            get { return m_type as IECClass; }
        }

        public bool IsStruct
        {
            get { return null != m_members && null != m_property; }
        }

        public bool IsPrimitive
        {
            get { return null == m_members && null == m_arrayMembers; }
        }

        public string XmlStringValue
        {
            get
            {
                if (null != m_arrayMembers)
                    return string.Join ("|", m_arrayMembers.ConvertAll (m => m.XmlStringValue));
                if (null != m_members)
                    return string.Join (";", new List<ECPropertyValue> (m_members.Values).ConvertAll (m => m.XmlStringValue));
                return StringValue;
            }
            set { StringValue = value; }
        }

        public bool IsArray
        {
            get { return null != m_arrayMembers; }
        }

        public bool IsNull
        {
            get { return null == m_members && null == m_arrayMembers && null == m_value; }
        }

        /// <summary>The index of an array member (the number in its access string's last brackets), else -1.</summary>
        public int ArrayIndex
        {
            get
            {
                if (null == m_accessString || !m_accessString.EndsWith ("]"))
                    return -1;
                int open = m_accessString.LastIndexOf ('[');
                return int.Parse (m_accessString.Substring (open + 1, m_accessString.Length - open - 2), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A struct or array value holds its members; a primitive holds none.</summary>
        public IECValueContainer ContainedValues
        {
            get { return IsPrimitive ? null : this; }
        }

        /// <summary>Removes an array member: the later members' values move down one place.</summary>
        internal void RemoveArrayElement (int index)
        {
            for (int i = index; i < m_arrayMembers.Count - 1; i++)
                m_arrayMembers[i].CopyValues (m_arrayMembers[i + 1]);
            m_arrayMembers.RemoveAt (m_arrayMembers.Count - 1);
            (m_instance as ECInstance)?.OnArrayCountChanged (this);
        }

        private void CopyValues (ECPropertyValue source)
        {
            if (null != m_arrayMembers)
            {
                m_arrayMembers.Clear ();
                foreach (ECPropertyValue member in source.m_arrayMembers)
                    AddArrayElement ().CopyValues (member);
            }
            else if (null != m_members)
                foreach (KeyValuePair<string, ECPropertyValue> member in m_members)
                    member.Value.CopyValues (source.m_members[member.Key]);
            else
                m_value = source.m_value;
        }

        /// <summary>Members of an array value.</summary>
        public int Count
        {
            get { return null == m_arrayMembers ? 0 : m_arrayMembers.Count; }
        }

        public ECPropertyValue this[int index]
        {
            get { return m_arrayMembers[index]; }
        }

        /// <summary>An array member; reading past the end appends members up to the index.</summary>
        IECPropertyValue IECArrayValue.this[int index]
        {
            get
            {
                while (Count <= index)
                    AddArrayElement ();
                return m_arrayMembers[index];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return (null == m_arrayMembers ? new List<ECPropertyValue> () : m_arrayMembers).GetEnumerator ();
        }

        IEnumerator<IECPropertyValue> IEnumerable<IECPropertyValue>.GetEnumerator ()
        {
            return (null == m_arrayMembers ? new List<IECPropertyValue> () : m_arrayMembers.ConvertAll (m => (IECPropertyValue)m)).GetEnumerator ();
        }

        public IECValueContainer Container
        {
            get { return m_instance; }
        }

        public bool IsReadOnly
        {
            get { return null != m_property && m_property.IsReadOnly; }
        }

        public IECPropertyValue Clone (IECValueContainer container)
        {
            IECInstance instance = container as IECInstance;
            return null == instance ? this : instance[m_accessString];
        }

        /// <summary>The member value at the access string (relative to this value).</summary>
        public IECPropertyValue this[string accessString]
        {
            get { return GetPropertyValue (accessString); }
        }

        /// <summary>Empties an array value, or sets a primitive value to null.</summary>
        internal void Clear ()
        {
            if (null != m_arrayMembers)
            {
                m_arrayMembers.Clear ();
                (m_instance as ECInstance)?.OnArrayCountChanged (this);
            }
            else if (null != m_members)
                foreach (ECPropertyValue member in m_members.Values)
                    member.Clear ();
            else
                SetValue (null);
        }

        /// <summary>The member values of a struct value, in the struct class's order.</summary>
        internal IEnumerable<ECPropertyValue> Members
        {
            get { return null == m_members ? (new ECPropertyValue[0]) : m_members.Values; }
        }

        /// <summary>Appends a member to an array value and returns it.</summary>
        public ECPropertyValue AddArrayElement ()
        {
            if (null == m_arrayMembers)
                throw new InvalidOperationException (m_accessString + " is not an array");
            ECPropertyValue member = new ECPropertyValue (m_instance, m_property, ((ECArrayType)m_type).MemberType, m_accessString + "[" + m_arrayMembers.Count + "]");
            m_arrayMembers.Add (member);
            (m_instance as ECInstance)?.OnArrayCountChanged (this);
            return member;
        }

        public void Validate (object value)
        {
            ECObjectsException.Check (Property, value);
        }

        public object NativeValue
        {
            get { return m_value; }
            set { SetValue (Convert (value)); }
        }

        public string StringValue
        {
            get { return null == m_value ? null : System.Convert.ToString (m_value, CultureInfo.InvariantCulture); }
            set { SetValue (Convert (value)); }
        }

        public int IntValue
        {
            get { return null == m_value ? 0 : System.Convert.ToInt32 (m_value, CultureInfo.InvariantCulture); }
            set { SetValue (Convert (value)); }
        }

        public double DoubleValue
        {
            get { return null == m_value ? 0.0 : System.Convert.ToDouble (m_value, CultureInfo.InvariantCulture); }
            set { SetValue (Convert (value)); }
        }

        /// <summary>Keeps the value and tells the instance's listeners.</summary>
        private void SetValue (object value)
        {
            m_value = value;
            (m_instance as ECInstance)?.OnPropertyValueChanged (this);
        }

        /// <summary>Converts a value to the .NET type of the property's primitive type; text is parsed invariantly.</summary>
        private object Convert (object value)
        {
            ECPrimitiveType primitive = m_type as ECPrimitiveType;
            if (null == value || null == primitive || null == primitive.ValueType || primitive.ValueType.IsInstanceOfType (value))
                return value;
            if (primitive.ValueType == typeof (Bentley.Geometry.DPoint3d))
            {
                Bentley.Geometry.DPoint3d point;
                Bentley.ECObjects.ECObjects.StringToPoint (out point, System.Convert.ToString (value, CultureInfo.InvariantCulture));
                return point;
            }
            if (primitive.ValueType == typeof (bool) && value is string)
            {
                string text = ((string)value).Trim ();
                return text == "1" || text.Equals ("true", StringComparison.OrdinalIgnoreCase);
            }
            return System.Convert.ChangeType (value, primitive.ValueType, CultureInfo.InvariantCulture);
        }

        /// <summary>Finds a member by access string: "Member", "Member.Sub", "Array[2].Member"; null when there is none.</summary>
        public IECPropertyValue GetPropertyValue (string accessString)
        {
            return GetPropertyValue (accessString, false);
        }

        /// <summary>The value at the access string; with grow set, an array index past the end appends members up to it.</summary>
        internal IECPropertyValue GetPropertyValue (string accessString, bool grow)
        {
            if (string.IsNullOrEmpty (accessString))
                return this;
            int dot = accessString.IndexOf ('.');
            string head = dot < 0 ? accessString : accessString.Substring (0, dot);
            string rest = dot < 0 ? null : accessString.Substring (dot + 1);
            int index = -1;
            int bracket = head.IndexOf ('[');
            if (bracket > 0 && head.EndsWith ("]"))
            {
                if (!int.TryParse (head.Substring (bracket + 1, head.Length - bracket - 2), out index))
                    return null;
                head = head.Substring (0, bracket);
            }
            ECPropertyValue member;
            if (null == m_members || !m_members.TryGetValue (head, out member))
                return null;
            if (index >= 0)
            {
                if (index >= member.Count && !grow)
                    return null;
                while (index >= member.Count)
                    member.AddArrayElement ();
                member = member[index];
            }
            return member.GetPropertyValue (rest, grow);
        }

        public override string ToString ()
        {
            return StringValue;
        }
    }
}
