/*
 * Decides whether two property values are equal, with optional numeric tolerance and unit
 * handling. Null or IsNull values are treated alike, and arrays are compared element by element
 * through recursion. Scalar values must share a type and be primitive, and their native values are
 * then compared by kind: numbers go through InstanceHelper, points use a tolerance, strings and
 * common geometry ignore case. Pairs it cannot compare raise ArgumentException rather than
 * returning false. GetHashCode hashes strings case-insensitively to match how Equals compares
 * them.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.Geometry;
using Bentley.ECObjects.Instance;
using System.Globalization;

namespace Bentley.Rules
{
    /// <summary>
    /// A generic comparer of ECValues
    /// </summary>
    internal class ECPropertyValueEqualityComparer : EqualityComparer<IECPropertyValue>
        {
        /// <summary>
        /// Stays 0 when the parameterless constructor is used, and that value changes the final
        /// fallback in Equals.
        /// </summary>
        private double m_tolerance;
        private bool m_useUnits;

        internal ECPropertyValueEqualityComparer(double tolerance, bool useUnits)
            {
            m_tolerance = tolerance;
            m_useUnits = useUnits;
            }

        /// <summary>
        /// Leaves tolerance at 0 and units off, so unmatched native types fall back to
        /// object.Equals.
        /// </summary>
        internal ECPropertyValueEqualityComparer()
            {
            }

        /// <summary>
        /// returns T/F based on property value comparison
        /// </summary>
        /// <param name="x">first property value to compare</param>
        /// <param name="y">second property value to compare</param>
        public override bool Equals(IECPropertyValue x, IECPropertyValue y)
            {
            // Catches the same reference, including both arguments being null.
            if (x == y)
                return true;

            // A null reference and a value whose IsNull is true count as the same empty state.
            bool xNull = (null == x) || x.IsNull;
            bool yNull = (null == y) || y.IsNull;
            if (xNull || yNull)
                {
                if (xNull && yNull)
                    return true;
                return false;
                }
            if (x.IsArray && y.IsArray)
                {
                IECArrayValue lhs = x as IECArrayValue;
                IECArrayValue rhs = y as IECArrayValue;
                // Values flagged as arrays that are not IECArrayValue compare unequal instead of
                // throwing.
                if (null == lhs || null == rhs)
                    return false;
                if (lhs.Count != rhs.Count)
                    return false;
                for (int iChild = 0; iChild < lhs.Count; iChild++)
                    {
                    // Elements are compared with this same comparer, so tolerance and units apply
                    // at every depth and a nested mismatch stops the loop at once.
                    if (!Equals(lhs[iChild], rhs[iChild]))
                        return false;
                    }
                return true;
                }

            string error = null;
            // Reached only when exactly one side is an array, because the both-array case has
            // already returned.
            if (x.IsArray || y.IsArray)
                {
                error = string.Format(CultureInfo.CurrentCulture, "Cannot compare array property {0} and property {1} because only one is an array", x.Property.Name, y.Property.Name);
                throw new ArgumentException(error);
                }
            // we should have the same type
            if (x.Type != y.Type)
                {
                error = string.Format(CultureInfo.CurrentCulture, "Cannot compare different types in property {0} and property {1}", x.Property.Name, y.Property.Name);
                throw new ArgumentException(error);
                }

            // Struct or other non-primitive values cannot be compared here, even when both sides
            // share a type.
            if (!x.IsPrimitive || !y.IsPrimitive)
                {
                error = string.Format(CultureInfo.CurrentCulture, "Cannot compare non primitive types in property {0} and property {1}", x.Property.Name, y.Property.Name);
                throw new ArgumentException(error);
                }

            // cast to our underlying types
            object lhsValue = null;
            object rhsValue = null;
            if (!x.TryGetNativeValue(out lhsValue))
                {
                error = string.Format(CultureInfo.CurrentCulture, "Could not get value of property {0} to compare against", x.Property.Name);
                throw new ArgumentException(error);
                }

            if (!y.TryGetNativeValue(out rhsValue))
                {
                error = string.Format(CultureInfo.CurrentCulture, "Could not get value of property {0} to compare against", y.Property.Name);
                throw new ArgumentException(error);
                }

            if (lhsValue is double && rhsValue is double)
                {
                double lhs = (double)lhsValue;
                double rhs = (double)rhsValue;
                // Both values and their property values go to InstanceHelper, which receives the
                // tolerance and unit flag.
                if (InstanceHelper.DoubleValuesAreEqual(lhs, x, rhs, y, m_tolerance, m_useUnits))
                    return true;
                return false;
                }
            else if (lhsValue is DPoint2d && rhsValue is DPoint2d)
                {
                DPoint2d lhs = (DPoint2d)lhsValue;
                DPoint2d rhs = (DPoint2d)rhsValue;
                return lhs.IsEqual(ref rhs, m_tolerance);
                }
            else if (lhsValue is DPoint3d && rhsValue is DPoint3d)
                {
                DPoint3d lhs = (DPoint3d)lhsValue;
                DPoint3d rhs = (DPoint3d)rhsValue;
                return lhs.IsEqual(ref rhs, m_tolerance);
                }
            else if (lhsValue is int && rhsValue is int)
                {
                int lhs = (int)lhsValue;
                int rhs = (int)rhsValue;
                // The ints convert to double, so they get the same tolerance and unit treatment as
                // the double case above.
                if (InstanceHelper.DoubleValuesAreEqual(lhs, x, rhs, y, m_tolerance, m_useUnits))
                    return true;
                return false;
                }
            else if (lhsValue is string && rhsValue is string)
                {
                string lhsString = (string)lhsValue;
                string rhsString = (string)rhsValue;
                // "Abc" and "ABC" compare equal because the comparison is ordinal and ignores
                // case.
                return (0 == String.Compare(lhsString, rhsString, StringComparison.OrdinalIgnoreCase));
                }
            else if (ECTypeHelper.IsCommonGeometry(x.Property.Type) && ECTypeHelper.IsCommonGeometry(y.Property.Type))
                {
                // Geometry is compared by its XML text, ignoring case, rather than numerically.
                return (0 == String.Compare(x.XmlStringValue, y.XmlStringValue, StringComparison.OrdinalIgnoreCase));
                }
            // Any other native type pair is compared exactly, but only when the tolerance is
            // exactly 0; with any other tolerance such a pair throws below.
            if (m_tolerance == 0)
                return lhsValue.Equals(rhsValue);

            error = string.Format(CultureInfo.CurrentCulture, "Could not compare properties {0} and {1}", x.Property.Name, y.Property.Name);
            throw new ArgumentException(error);
            }

        /// <param name="propertyValue">value of which to get hashcode</param>
        public override int GetHashCode(IECPropertyValue propertyValue)
            {
            if (null == propertyValue)
                throw new ArgumentNullException("propertyValue");

            object obj = null;
            if (propertyValue.TryGetNativeValue(out obj))
                return (obj is string) ? StringComparer.OrdinalIgnoreCase.GetHashCode((string)obj) : obj.GetHashCode();

            // When no native value can be read, the hash falls back to the property value object
            // itself.
            return propertyValue.GetHashCode();
            }
        }
    }
