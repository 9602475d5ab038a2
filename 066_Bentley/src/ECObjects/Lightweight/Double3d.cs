/*
 * Holds a three-component point where each component keeps a numeric value and an optional text
 * form, plus one text for the whole point that overrides the component texts when printing.
 * Components are read and written through the indexers as DoubleEx values. A read builds a fresh
 * DoubleEx and a write copies its fields back, so editing a returned DoubleEx has no effect until
 * it is assigned back. ToString prefers the whole-point text, then each component's text, then its
 * formatted number, and the implicit conversions to point types carry only the numbers.
 */
namespace Bentley.ECObjects.Lightweight
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    internal partial class Double3d
    {
        /// <summary>
        /// Both arrays always have length 3 (index 0 is x, 1 is y, 2 is z), and every constructor
        /// allocates them.
        /// </summary>
        double[] m_nativeValue;
        string[] m_stringValue;

        double[] NativeValue { get { return m_nativeValue; } }
        string[] StringValue { get { return m_stringValue; } }

        /// <summary>
        /// The initializer keeps this empty for the constructors that do not set it, so ToString
        /// falls through to the per-component output.
        /// </summary>
        string m_stringFor3d = string.Empty;

        public Double3d(double nativeX, double nativeY, double nativeZ, string stringX, string stringY, string stringZ, string stringFor3d)
        {
            m_stringFor3d = string.Empty;

            m_nativeValue = new double[3];
            m_nativeValue[0] = nativeX;
            m_nativeValue[1] = nativeY;
            m_nativeValue[2] = nativeZ;

            m_stringValue = new string[3];
            // Null component text becomes empty and other text is trimmed; the six-argument
            // constructor below stores its strings as given, including null, which ToString
            // tolerates through IsNullOrEmpty.
            m_stringValue[0] = null == stringX ? string.Empty : stringX.Trim();
            m_stringValue[1] = null == stringY ? string.Empty : stringY.Trim();
            m_stringValue[2] = null == stringZ ? string.Empty : stringZ.Trim();

            m_stringFor3d = null == stringFor3d ? string.Empty : stringFor3d.Trim();
        }

        public Double3d(double nativeX, double nativeY, double nativeZ, string stringX, string stringY, string stringZ)
        {
            m_nativeValue = new double[3] { nativeX, nativeY, nativeZ };
            m_stringValue = new string[3] { stringX, stringY, stringZ };
        }

        public Double3d(double nativeX, double nativeY, double nativeZ)
        {
            m_nativeValue = new double[3] { nativeX, nativeY, nativeZ };
            m_stringValue = new string[3] { string.Empty, string.Empty, string.Empty };
        }

        public Double3d()
        {
            m_nativeValue = new double[3] { 0, 0, 0 };
            m_stringValue = new string[3] { string.Empty, string.Empty, string.Empty };
        }

        public static string XAccessString = "x";
        public static string YAccessString = "y";
        public static string ZAccessString = "z";

        /// <summary>
        /// Only X, x, Y, y, Z and z are recognised; any other string, such as "w", leaves index at
        /// 0 and so reads or writes x, and a null access string throws from the Equals call.
        /// </summary>
        public DoubleEx this[string accessString]
        {
            get
            {
                int index = 0;
                if (accessString.Equals("X") || accessString.Equals("x"))
                    index = 0;
                if (accessString.Equals("Y") || accessString.Equals("y"))
                    index = 1;
                if (accessString.Equals("Z") || accessString.Equals("z"))
                    index = 2;

                return this[index];
            }
            set
            {
                int index = 0;
                if (accessString.Equals("X") || accessString.Equals("x"))
                    index = 0;
                if (accessString.Equals("Y") || accessString.Equals("y"))
                    index = 1;
                if (accessString.Equals("Z") || accessString.Equals("z"))
                    index = 2;
                this[index] = value;
            }
        }

        public DoubleEx this[int index]
        {
            get
            {
                // Out-of-range indexes assert in debug builds; otherwise the getter returns a zero
                // DoubleEx with empty text and the setter does nothing.
                Debug.Assert(0 <= index && index <= 2);
                if (0 <= index && index <= 2)
                    return new DoubleEx(m_nativeValue[index], m_stringValue[index], m_stringFor3d);
                else
                    return new DoubleEx();
            }
            set
            {
                Debug.Assert(0 <= index && index <= 2);
                if (0 <= index && index <= 2)
                {
                    m_nativeValue[index] = value.NativeValue;
                    m_stringValue[index] = value.StringValue;
                    // The whole-point text is shared, so writing any one component replaces it
                    // with that component's StringFor3d, which is empty for a DoubleEx built
                    // without it.
                    m_stringFor3d = value.StringFor3d;
                }
            }
        }

        /// <summary>
        /// For example, numbers 1.5, 2, 3 with texts "", "2 m", "" and format "F1" give "1.5,2
        /// m,3.0"; numbers are formatted with the invariant culture, so the decimal separator is
        /// always a period.
        /// </summary>
        public string ToString(string format)
        {
            if (!string.IsNullOrEmpty(m_stringFor3d))
                return m_stringFor3d;

            string stringX = (string.IsNullOrEmpty(m_stringValue[0]) ? m_nativeValue[0].ToString(format, NumberFormatInfo.InvariantInfo) : m_stringValue[0]);
            string stringY = (string.IsNullOrEmpty(m_stringValue[1]) ? m_nativeValue[1].ToString(format, NumberFormatInfo.InvariantInfo) : m_stringValue[1]);
            string stringZ = (string.IsNullOrEmpty(m_stringValue[2]) ? m_nativeValue[2].ToString(format, NumberFormatInfo.InvariantInfo) : m_stringValue[2]);
            return string.Format("{0},{1},{2}", stringX, stringY, stringZ);
        }

        /// <summary>
        /// Works like ToString(format), but numbers use the default format of the current culture.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(m_stringFor3d))
                return m_stringFor3d;

            string stringX = (string.IsNullOrEmpty(m_stringValue[0]) ? m_nativeValue[0].ToString() : m_stringValue[0]);
            string stringY = (string.IsNullOrEmpty(m_stringValue[1]) ? m_nativeValue[1].ToString() : m_stringValue[1]);
            string stringZ = (string.IsNullOrEmpty(m_stringValue[2]) ? m_nativeValue[2].ToString() : m_stringValue[2]);
            return string.Format("{0},{1},{2}", stringX, stringY, stringZ);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Only the numeric values pass to the point; component and whole-point text are dropped.
        /// </summary>
        public static implicit operator Bentley.Geometry.DPoint3d(Double3d val)
        {
            double[] thisX = val.m_nativeValue;
            Bentley.Geometry.DPoint3d point = new Bentley.Geometry.DPoint3d(thisX[0], thisX[1], thisX[2]);
            return point;
        }

        public static implicit operator Bentley.Interop.MicroStationDGN.Point3d(Double3d val)
        {
            double[] thisX = val.m_nativeValue;
            Bentley.Interop.MicroStationDGN.Point3d point = new Bentley.Interop.MicroStationDGN.Point3d();
            point.X = thisX[0];
            point.Y = thisX[1];
            point.Z = thisX[2];
            return point;
        }
    }
}
