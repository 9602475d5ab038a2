/*
 * Orders two EC property values for sorting by their primitive native values. A null reference and
 * a value whose IsNull is set are treated alike and sort before any real value. Arrays, values of
 * different types, non-primitive values and values whose native value cannot be read all throw
 * ArgumentException naming both properties. Only two readable primitive values of the same type
 * reach the final comparison.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using System.Globalization;

namespace Bentley.Rules
    {
    /// <summary>
    /// Helper class for comparing properties within an array.
    /// </summary>
    internal class ECPropertyValueComparer : Comparer<IECPropertyValue>
        {
        /// <summary>
        /// Compare instances which are propertyValues and arrays.
        /// </summary>
        /// <param name="x">Property value to compare.</param>
        /// <param name="y">Property value to compare against.</param>
        /// <returns>0 - Properties are equal
        /// -1 - First Property is less than second
        /// 1 - First property is greater</returns>
        public override int Compare(IECPropertyValue x, IECPropertyValue y)
            {
            // Reference equality comes first, so a value compared with itself, or null with null,
            // gives 0 before any member is read.
            if (x == y)
                {
                return 0;
                }

            // For example, comparing null with a value of 5 gives -1, and comparing 5 with a value
            // whose IsNull is set gives 1.
            var xBool = (x == null || x.IsNull);
            var yBool = (y == null || y.IsNull);
            if (xBool || yBool)
                {
                if (xBool && yBool)
                    {
                    return 0;
                    }
                if (xBool)
                    {
                    return -1;
                    }
                if (yBool)
                    {
                    return 1;
                    }
                }

            // Past the null block both x and y are non-null, so their Property names can be read
            // for the messages.
            if (x.IsArray || y.IsArray)
                {
                var errorMessage = string.Format(CultureInfo.CurrentCulture, "Cannot compare array types in property {0} and property {1}",
                    x.Property.Name, y.Property.Name);
                throw new ArgumentException(errorMessage);
                }
            if (x.Type != y.Type)
                {
                var errorMessage = string.Format(CultureInfo.CurrentCulture, "Cannot compare different types in property {0} and property {1}",
                    x.Property.Name, y.Property.Name);
                throw new ArgumentException(errorMessage);
                }
            if (!x.IsPrimitive || !y.IsPrimitive)
                {
                var errorMessage = string.Format(CultureInfo.CurrentCulture, "Cannot compare non primitive types in property {0} and property {1}",
                    x.Property.Name, y.Property.Name);
                throw new ArgumentException(errorMessage);
                }

            object xValue = null;
            object yValue = null;

            if (!x.TryGetNativeValue(out xValue))
                {
                var errorMessage = string.Format(CultureInfo.CurrentCulture, "Could not get value of property {0} to compare against",
                    x.Property.Name);
                throw new ArgumentException(errorMessage);
                }
            if (!y.TryGetNativeValue(out yValue))
                {
                var errorMessage = string.Format(CultureInfo.CurrentCulture, "Could not get value of property {0} to compare against",
                    y.Property.Name);
                throw new ArgumentException(errorMessage);
                }

            // Comparer.Default compares strings using the current culture and other values through
            // IComparable, so the result's sign matters, not whether it is exactly -1 or 1.
            return System.Collections.Comparer.Default.Compare(xValue, yValue);
            }
        }
    }
