using System;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Geometry;
using Bentley.ECObjects.Units;
using Bentley.Units.Core;
using Bentley.Exceptions;
using System.Globalization;

namespace Bentley.Rules
    {
    /// <summary>
    /// provides static methods to verify properties and instances
    /// </summary>
    public static class InstanceHelper
        {
        #region Property Comparisons

        /// <summary>
        /// Verifies that the double values of two IECPropertyValues are equal. only checks the primitive value of the property.
        /// Null property values are treated as equal.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <returns>True if they are equal, false otherwise.</returns>
        public static bool PropertyValuesAreEqual(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB)
            {
            return PropertyValuesAreEqual(propertyValueA, propertyValueB, true);
            }

        /// <summary>
        /// Verifies that the double values of two IECPropertyValues are equal. only checks the primitive value of the property.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <param name="treatNullValuesAsEqual">Indicates whether or not two null property values should be considered "equal".</param>
        /// <returns>True if they are equal, false otherwise.</returns>
        public static bool PropertyValuesAreEqual(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB, bool treatNullValuesAsEqual)
            {
            // A zero tolerance still allows the relative term of DoubleValuesAreEqual, so
            // near-identical doubles compare equal.
            return PropertyValuesAreEqual(propertyValueA, propertyValueB, 0, false, treatNullValuesAsEqual);
            }

        /// <summary>
        /// Verifies that the double values of two IECPropertyValues are equal within a tolerance. only checks the primitive value of the property.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <param name="tolerance">The allowable difference.</param>
        /// <param name="useUnits">whether to use properties' units when comparing them.</param>
        /// <returns>True if they are equal, false otherwise.</returns>
        public static bool PropertyValuesAreEqual(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB, double tolerance, bool useUnits)
            {
            return PropertyValuesAreEqual(propertyValueA, propertyValueB, tolerance, useUnits, true);
            }

        /// <summary>
        /// Verifies that the double values of two IECPropertyValues are equal within a tolerance. only checks the primitive value of the property.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <param name="tolerance">The allowable difference.</param>
        /// <param name="useUnits">Whether to use properties' units when comparing them.</param>
        /// <param name="treatNullValuesAsEqual">Indicates whether or not two null property values should be considered "equal".</param>
        /// <returns>True if they are equal, false otherwise.</returns>
        public static bool PropertyValuesAreEqual(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB, double tolerance, bool useUnits, bool treatNullValuesAsEqual)
            {
            bool nullResult;
            // NullCheck decides all cases where either side is missing or IsNull. The comparer
            // below is only reached when both values hold data.
            if (!NullCheck(propertyValueA, propertyValueB, out nullResult, treatNullValuesAsEqual))
                {
                ECPropertyValueEqualityComparer comparer = new ECPropertyValueEqualityComparer(tolerance, useUnits);
                try
                    {
                    return comparer.Equals(propertyValueA, propertyValueB);
                    }
                catch (Exception e)
                    {
                    HandlingPolicy.Apply(e);
                    // Any failure inside the comparer is rethrown as a rule failure that names
                    // both access strings. The original exception is kept as the inner exception.
                    throw ThrowingPolicy.Apply(new RuleExecutionFailureException(
                        string.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyValueComparisonFailed, propertyValueA.AccessString, propertyValueB.AccessString), e));
                    }
                }

            return nullResult;
            }

        ///<summary>
        /// Verifies that the double values of two IECPropertyValues are equal within a tolerance. only checks the primitive value of the property.
        ///</summary>
        ///<param name="propertyADouble">Property value A to be compared.</param>
        ///<param name="propertyValueA">Property A</param>
        ///<param name="propertyBDouble">Property value B to be compared.</param>
        ///<param name="propertyValueB">Property B</param>
        ///<param name="absoluteTolerance">The allowable difference.</param>
        ///<param name="useUnits">Whether or not to use units.</param>
        ///<returns>true if propertyADouble is equal to property B</returns>
        internal static bool DoubleValuesAreEqual(double propertyADouble, IECPropertyValue propertyValueA, double propertyBDouble, IECPropertyValue propertyValueB, double absoluteTolerance, bool useUnits)
            {
            if (useUnits)
                {
                Unit unitA = null;
                Unit unitB = null;

                // get units
                if (!TryGetUnit(propertyValueA, ref unitA))
                    {
                    return false;
                    }

                if (!TryGetUnit(propertyValueB, ref unitB))
                    {
                    return false;
                    }

                // properties have different units - must make B the same unit that A is.
                if (unitA != unitB)
                    {
                    if (!unitA.CanConvertBetween(unitB))
                        {
                        return false;
                        }
                    // Only B is converted, into A's unit, so the tolerance is read in A's unit.
                    // Example: A in metres and B = 1500 in millimetres gives B = 1.5 before the
                    // compare.
                    propertyBDouble = unitA.ConvertFrom(propertyBDouble, unitB);
                    }
                }
            return DoubleValuesAreEqual(propertyADouble, propertyBDouble, absoluteTolerance);
            }

        /// <summary>
        /// Takes two double values and tests if they are within tolerance of each other.
        /// The tolerance is absoluteTolerance plus relTol times the larger of the two magnitudes.
        /// </summary>
        /// <param name="propertyADouble">The double value of property A.</param>
        /// <param name="propertyBDouble">The double value of property B.</param>
        /// <param name="absoluteTolerance">The absolute tolerance (0 or greater).</param>
        /// <returns>true if the difference between value A and B is less than the tolerance, false otherwise</returns>
        private static bool DoubleValuesAreEqual(double propertyADouble, double propertyBDouble, double absoluteTolerance)
            {
            // The allowed gap scales with the larger magnitude, so large values are not rejected
            // for floating-point noise. A negative absolute tolerance counts as 0. Example: A =
            // 1000, B = 1000.00000000005 and absoluteTolerance = 0 give tolerance = 1e-13 * 1000 =
            // 1e-10, and the gap of 5e-11 passes.
            double tolerance = Math.Max(0.0, absoluteTolerance) + relTol * Math.Max(Math.Abs(propertyADouble), Math.Abs(propertyBDouble));
            // The test is inclusive, so a difference exactly equal to the tolerance counts as
            // equal.
            return Math.Abs(propertyADouble - propertyBDouble) <= tolerance;
            }

        /// <summary>
        /// Verifies that the double values of two IECPropertyValues are equal within a tolerance.  Allows tolerance for rounding.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <param name="tolerance">The allowable difference.</param>
        /// <returns>True if they have one common value, false otherwise.</returns>
        /// <remarks>
        /// if one property value A or B is an array and the other is not, this will return true if the 
        /// non-array value equals one of the array values
        /// </remarks>
        public static bool PropertyValuesHaveCommonValue(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB, double tolerance)
            {
            bool result;
            // Here null never matches null. Two missing or IsNull values share no common value.
            if (NullCheck(propertyValueA, propertyValueB, out result, false))
                {
                return result;
                }

            // Reference identity is a shortcut. It avoids walking an array against itself.
            if (propertyValueA == propertyValueB)
                {
                return true;
                }

            IECArrayValue arrayA = propertyValueA as IECArrayValue;
            IECArrayValue arrayB = propertyValueB as IECArrayValue;
            // When both sides are arrays, every pair is tried, so the cost is the product of the
            // two lengths. The first match returns true, and an empty array on either side gives
            // false.
            if (arrayA != null && arrayB != null)
                {
                foreach (IECPropertyValue property in arrayA)
                    {
                    foreach (IECPropertyValue equatableProperty in arrayB)
                        {
                        // Units are never used in this method. Elements with different units are
                        // compared by their raw numbers.
                        if (PropertyValuesAreEqual(property, equatableProperty, tolerance, false, false))
                            {
                            return true;
                            }
                        }
                    }
                return false;
                }
            else if (arrayA != null)
                {
                foreach (IECPropertyValue property in arrayA)
                    {
                    if (PropertyValuesAreEqual(property, propertyValueB, tolerance, false, false))
                        {
                        return true;
                        } 
                    }
                return false;
                }
            else if (arrayB != null)
                {
                foreach (IECPropertyValue property in arrayB)
                    {
                    // The array element goes first and the scalar second. This matters only for
                    // the order of the access strings in a failure message.
                    if (PropertyValuesAreEqual(property, propertyValueA, tolerance, false, false))
                        {
                        return true;
                        } 
                    }
                return false;
                }
            else
                {
                return PropertyValuesAreEqual(propertyValueA, propertyValueB, tolerance, false, false);
                }
            }

        /// <summary>
        /// Verifies that at one of the supplied propertyValue has one of the expected propertyValues.
        /// </summary>
        /// <param name="propertyValue1">The first property value.</param>
        /// <param name="propertyValue2">The second property value.</param>
        /// <param name="expectedValues">The expected values.</param>
        /// <returns>true if either supplied propertyValue matches one of the expected values.</returns>
        public static bool AtLeastOnePropertyValueEquals(IECPropertyValue propertyValue1, IECPropertyValue propertyValue2, params object[] expectedValues)
            {
            // The second property is checked only when the first one does not match.
            return PropertyValueEquals(propertyValue1, expectedValues) || PropertyValueEquals(propertyValue2, expectedValues);
            }

        /// <summary>
        /// Verifies the value of a property (that is of primitive type) against a list of acceptable values.
        /// </summary>
        /// <param name="propertyValue">The property.</param>
        /// <param name="expectedValues">The acceptable values.</param>
        /// <returns>true if the IECPropertyValue.NativeValue matches one of the acceptable values, false otherwise, including if the property is not a primitive type</returns>
        public static bool PropertyValueEquals(IECPropertyValue propertyValue, params object[] expectedValues)
            {
            if (propertyValue == null)
                {
                return false;
                }

            // An IsNull property matches when no expected values are given, or when expectedValues
            // itself is null.
            if (propertyValue.IsNull)
                {
                if (expectedValues == null || expectedValues.Length == 0)
                    {
                    return true;
                    }
                }

            // An IsNull property with a non-empty list matches only if that list contains a null
            // entry.
            if (propertyValue.IsNull)
                {
                foreach (object expected in expectedValues)
                    {
                    if (expected == null)
                        {
                        return true;
                        }
                    }
                return false;
                }
            else
                {
                // Non-primitive values, such as arrays or structs, never match, even when the list
                // holds an equal object.
                if (!propertyValue.IsPrimitive || expectedValues == null)
                    {
                    return false;
                    }

                foreach (object expected in expectedValues)
                    {
                    // This uses object.Equals on the boxed native value, so the types must agree.
                    // An int 5 does not equal a double 5.0.
                    if (propertyValue.NativeValue.Equals(expected))
                        {
                        return true;
                        }
                    }
                return false;
                }
            }

        /// <summary>
        /// Verifies that a property (that is of primitive type) is a specified value, within a given tolerance
        /// </summary>
        /// <param name="propertyValue">The property value.</param>
        /// <param name="expectedValue">The expected value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <param name="unitOfExpectedValueAndTolerance">The unit of expected value and tolerance.</param>
        /// <returns>true if property value is the same as the expected value, within the given tolerance, false otherwise.</returns>
        public static bool PropertyValueEquals(IECPropertyValue propertyValue, double expectedValue, double tolerance, Unit unitOfExpectedValueAndTolerance)
            {
            if (propertyValue == null)
                {
                return false;
                }

            if (propertyValue.IsNull)
                {
                return false;
                }

            double propertyDouble;
            if (!propertyValue.TryGetDoubleValue(out propertyDouble))
                {
                return false;
                }

            Unit unitOfPropertyValue = null;
            // is there a problem with mismatched units
            if (TryGetUnit(propertyValue, ref unitOfPropertyValue) && unitOfExpectedValueAndTolerance == null)
                {
                return false;
                }
            // The reverse case is also rejected: an expected value with a unit cannot be checked
            // against a property that has none.
            if (unitOfPropertyValue == null && unitOfExpectedValueAndTolerance != null)
                {
                return false;
                }

            // do the unit of measure conversion, if needed
            if (unitOfPropertyValue != null && unitOfExpectedValueAndTolerance != null)
                {
                if (unitOfExpectedValueAndTolerance != unitOfPropertyValue)
                    {
                    if (!unitOfExpectedValueAndTolerance.CanConvertBetween(unitOfPropertyValue))
                        {
                        return false;
                        }
                    // The property value is converted into the expected value's unit, so the
                    // tolerance keeps the caller's unit. Example: a property of 2 m checked
                    // against 2000 mm becomes 2000 before the compare.
                    propertyDouble = unitOfExpectedValueAndTolerance.ConvertFrom(propertyDouble, unitOfPropertyValue);
                    }
                }
            return DoubleValuesAreEqual(propertyDouble, expectedValue, tolerance);
            }

        /// <summary>
        /// Determines whether the point on is on one of the line formed by pointArray1 (or pointArray2), within the given tolerance.
        /// </summary>
        /// <param name="linePoint1">The first point along the line.</param>
        /// <param name="linePoint2">The second point along the line.</param>
        /// <param name="point">The point</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <param name="conversionFactor">The conversion factor to point array units.</param>
        /// <returns>TRUE if point is on a line.</returns>
        public static bool PointIsNearLine(
            IECPropertyValue linePoint1,
            IECPropertyValue linePoint2,
            IECPropertyValue point,
            double tolerance,
            double conversionFactor)
            {
            // The tolerance is brought into the point units by multiplication. Example: a
            // tolerance of 5 with a factor of 0.001 gives 0.005.
            double internalTolerance = tolerance * conversionFactor;
            return PointIsNearLine(linePoint1, linePoint2, point, internalTolerance);
            }

        /// <summary>
        /// Determines whether the point on is on one of the line formed by line points (or pointArray2), within the given tolerance.
        /// </summary>
        /// <param name="linePoint1">The first point along the line.</param>
        /// <param name="linePoint2">The second point along the line.</param>
        /// <param name="point">The point</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>TRUE if point is on a line.</returns>
        public static bool PointIsNearLine(
            IECPropertyValue linePoint1,
            IECPropertyValue linePoint2,
            IECPropertyValue point,
            double tolerance)
            {
            // A missing or IsNull input gives false without any type checks. The type checks below
            // only run when all three inputs hold values.
            if (!((null == linePoint1) || (null == linePoint2) || (null == point)
                || linePoint1.IsNull || linePoint2.IsNull || point.IsNull))
                {
                if (!linePoint1.Type.IsDPoint3D())
                    {
                    throw ThrowingPolicy.Apply(new ComparisonFailureException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyIsNotPoint, linePoint1.AccessString)));
                    }
                if (!linePoint2.Type.IsDPoint3D())
                    {
                    throw ThrowingPolicy.Apply(new ComparisonFailureException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyIsNotPoint, linePoint2.AccessString)));
                    }
                if (!point.Type.IsDPoint3D())
                    {
                    throw ThrowingPolicy.Apply(new ComparisonFailureException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyIsNotPoint, point.AccessString)));
                    }

                // The casts rely on the IsDPoint3D checks above.
                var anchorPoint = (DPoint3d)linePoint1.NativeValue;
                var lastPoint = (DPoint3d)linePoint2.NativeValue;
                var lineSegment = new DSegment3d(ref anchorPoint, ref lastPoint);

                return PointIsOnSegment(ref lineSegment, point, tolerance);
                }
            return false;
            }

        /// <summary>
        /// Determines whether one of the points in pointArrayA is on any line formed by pointArrayB, or vice versa, within the given tolerance.
        /// </summary>
        /// <param name="pointArrayA">The point array A.</param>
        /// <param name="pointArrayB">The point array B.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <param name="conversionFactor">The conversion factor to point array units.</param>
        /// <returns>TRUE if point is on a line.</returns>
        public static bool PointIsNearLine(
            IECPropertyValue pointArrayA,
            IECPropertyValue pointArrayB,
            double tolerance,
            double conversionFactor)
            {
            // The same scaling as the three-point overload: tolerance times the factor.
            double internalTolerance = tolerance * conversionFactor;
            return PointIsNearLine(pointArrayA, pointArrayB, internalTolerance);
            }

        /// <summary>
        /// Determines whether one of the points in pointArrayA is on any line formed by pointArrayB, or vice versa, within the given tolerance.
        /// </summary>
        /// <param name="pointArrayA">The point array A.</param>
        /// <param name="pointArrayB">The point array B.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>TRUE if point is on a line.</returns>
        public static bool PointIsNearLine(
            IECPropertyValue pointArrayA,
            IECPropertyValue pointArrayB,
            double tolerance)
            {
            if ((null != pointArrayA) && (null != pointArrayB)
                && !pointArrayA.IsNull && !pointArrayB.IsNull)
                {
                // Both inputs are validated before either is used as a line. A non-point-array on
                // either side always throws, even if the other side would have matched.
                IECArrayValue ptsA = ValidateAndGetPointArray(pointArrayA);
                IECArrayValue ptsB = ValidateAndGetPointArray(pointArrayB);

                // Array A is tried as the line first. Array B is tried only if that fails, and an
                // array with fewer than two points never serves as a line.
                if (ptsA.Count >= 2 && PointIsOnLine(ptsA, ptsB, tolerance))
                    {
                    return true;
                    }
                else if (ptsB.Count >= 2 && PointIsOnLine(ptsB, ptsA, tolerance))
                    {
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Determines whether one of the points is on one of the lines formed by the first two points of pointsThatDefineLine, within the given tolerance.
        /// </summary>
        /// <param name="pointsThatDefineLine">The array containing points which, when the first 2 are considered, will form a line for success comparison.</param>
        /// <param name="pointsThatMayBeOnLine">The point array.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>true if the target point is on a line.</returns>
        private static bool PointIsOnLine(IECArrayValue pointsThatDefineLine, IECArrayValue pointsThatMayBeOnLine, double tolerance)
            {
            // Only the first two points form the segment. Any further points in this array are not
            // used as line points.
            var anchorPropertyValue = pointsThatDefineLine[0];
            // A null end point makes this array unusable as a line, even if the other array could
            // be tested against it.
            if (anchorPropertyValue.IsNull)
                {
                return false;
                }
            var anchorPoint = (DPoint3d)anchorPropertyValue.NativeValue;

            var lastPointPropertyValue = pointsThatDefineLine[1];
            if (lastPointPropertyValue.IsNull)
                {
                return false;
                }
            var lastPoint = (DPoint3d)lastPointPropertyValue.NativeValue;

            var lineSegment = new DSegment3d(ref anchorPoint, ref lastPoint);

            foreach (var pointProp in pointsThatMayBeOnLine)
                {
                // IsNull entries in the candidate array are skipped instead of failing the test.
                if (!pointProp.IsNull && PointIsOnSegment(ref lineSegment, pointProp, tolerance))
                    {
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// returns true if point is within +-Tolerance of lineSegment
        /// </summary>
        /// <param name="lineSegment">The line segment.</param>
        /// <param name="pointProp">Point to be measured against the line segment</param>
        /// <param name="tolerance">Absolute tolerance(in meters)</param>
        /// <returns>True if points are equal within tolerance</returns>
        private static bool PointIsOnSegment(ref DSegment3d lineSegment, IECPropertyValue pointProp, double tolerance)
            {
            var point = (DPoint3d)pointProp.NativeValue;
            // verify that the point is on the line within tolerance
            double distanceFromPointToLine;
            DPoint3d closestPointOnLine;
            lineSegment.ClosestFractionAndPoint(ref point, false, out distanceFromPointToLine, out closestPointOnLine);
            // The distance is measured again from the returned closest point, and only that
            // distance decides the result.
            var shortestDistanceToLine = point.Distance(ref closestPointOnLine);

            // The distance is compared against 0, so the relative term adds only relTol times the
            // distance itself. The result is essentially distance <= tolerance.
            if (DoubleValuesAreEqual(shortestDistanceToLine, 0, tolerance))
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// Validates the that the array property is a point array and return it so that it can have more operations performed
        /// </summary>
        /// <param name="arrayProperty">The array property.</param>
        /// <returns>The point array.</returns>
        private static IECArrayValue ValidateAndGetPointArray(IECPropertyValue arrayProperty)
            {
            var result = arrayProperty as IECArrayValue;
            // The value must both be an array and have a point-array type. Otherwise the
            // comparison fails with the property's access string.
            if ((null == result) || !result.Type.IsDPoint3DArray())
                {
                throw ThrowingPolicy.Apply(new ComparisonFailureException(string.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyIsNotPointArray, arrayProperty.AccessString)));
                }
            return result;
            }

        #endregion

        #region Relationship Comparisons

        /// <summary>
        /// Determines whether an instance is an instance of an EC class.
        /// </summary>
        /// <param name="instance">The instance to test.</param>
        /// <param name="expectedClassAccessor">The expected class.</param>
        /// <returns>True if the instance is an instance of the class.</returns>
        public static bool InstanceIsOfClass(IECInstance instance, string expectedClassAccessor)
            {
            if (null == instance || null == expectedClassAccessor)
                {
                return false;
                }

            // The accessor is resolved against the schema of the instance being tested, inside the
            // current rule-editing schema context.
            ClassContainer expectedClassContainer = ClassAccessHelper.Current.GetOrCreateClassContainer(instance.ClassDefinition.Schema, expectedClassAccessor, ECPersistenceContext.Current.RuleEditing.SchemaContext);
            return InstanceIsOfClass(instance, expectedClassContainer.Class);
            }

        /// <summary>
        /// Determines whether an instance is an instance of an EC class.
        /// </summary>
        /// <param name="instance">The instance to test.</param>
        /// <param name="expectedClass">The expected class.</param>
        /// <returns>True if the instance is an instance of the class.</returns>
        public static bool InstanceIsOfClass(IECInstance instance, IECClass expectedClass)
            {
            if (null == instance)
                {
                return false;
                }

            if (null == expectedClass)
                {
                return false;
                }

            // This is an equality check on the class, so an instance of a derived class does not
            // match here. The relationship matching below uses Is instead.
            return ECClassHelper.AreEqual(expectedClass, instance.ClassDefinition);
            }

        /// <summary>
        /// Determines whether two instances are related.
        /// </summary>
        /// <param name="instanceA">The first instance.</param>
        /// <param name="instanceB">The second instance.</param>
        /// <returns>True if the instances are related, false otherwise.</returns>
        public static bool InstancesAreRelated(IECInstance instanceA, IECInstance instanceB)
            {
            return InstancesAreRelated(instanceA, instanceB, null);
            }

        /// <summary>
        /// Determines whether two instances are related.
        /// </summary>
        /// <param name="expectedClass1">The expected class of class 1.</param>
        /// <param name="expectedClass2">The expected class of class 2.</param>
        /// <param name="instanceA">The first instance.</param>
        /// <param name="instanceB">The second instance.</param>
        /// <param name="relationshipClasses">The relationship classes to acceptable relationship classes</param>
        /// <returns>True if the instances are related, false otherwise.</returns>
        public static bool InstancesAreRelated(IECClass expectedClass1, IECClass expectedClass2, IECInstance instanceA, IECInstance instanceB, params IECClass[] relationshipClasses)
            {
            if ((null == instanceA) || (null == instanceB))
                {
                return false;
                }

            // The class check accepts the two instances in either order.
            if (!((InstanceIsOfClass(instanceA, expectedClass1) && InstanceIsOfClass(instanceB, expectedClass2))
                  || (InstanceIsOfClass(instanceA, expectedClass2) && InstanceIsOfClass(instanceB, expectedClass1))))
                {
                return false;
                }

            return InstancesAreRelated(instanceA, instanceB, relationshipClasses);
            }

        /// <summary>
        /// Determines whether two instances are related and of the correct class.
        /// </summary>
        /// <param name="expectedClassA">The expected class of instance A.</param>
        /// <param name="instanceA">The first instance.</param>
        /// <param name="expectedClassB">The expected class of instance B</param>
        /// <param name="instanceB">The second instance.</param>
        /// <param name="relationshipClasses">The relationship classes to test the instance against</param>
        /// <returns>True if the instances are related, false otherwise.</returns>
        public static bool InstancesAreRelated(IECClass expectedClassA, IECInstance instanceA, IECClass expectedClassB, IECInstance instanceB, params IECClass[] relationshipClasses)
            {
            if ((null == instanceA) || (null == instanceB))
                {
                return false;
                }

            // Unlike the overload above, the order is fixed here: A must be of class A and B of
            // class B.
            if (!InstanceIsOfClass(instanceA, expectedClassA) || !InstanceIsOfClass(instanceB, expectedClassB))
                {
                return false;
                }

            return InstancesAreRelated(instanceA, instanceB, relationshipClasses);
            }

        /// <summary>
        /// Determines whether two instances are related.
        /// </summary>
        /// <param name="instanceA">The first instance.</param>
        /// <param name="instanceB">The second instance.</param>
        /// <param name="relationshipClasses">
        /// The relationship classes.
        /// Pass in one or more classes to filter the relationships to be checked.  If no classes are passed in, then all relationships will be checked.
        /// </param>
        /// <returns>True if the instances are related, false otherwise.</returns>
        public static bool InstancesAreRelated(IECInstance instanceA, IECInstance instanceB, params IECClass[] relationshipClasses)
            {
            if ((null == instanceA) || (null == instanceB))
                {
                return false;
                }

            IECRelationshipInstanceList relationshipInstances = instanceA.GetRelationshipInstances();

            // An empty or null filter means every relationship on A is considered.
            if ((relationshipClasses != null) && (relationshipClasses.Length > 0))
                {
                foreach (IECRelationshipInstance relationshipInstanceOnA in relationshipInstances)
                    {
                    foreach (IECClass relationshipClass in relationshipClasses)
                        {
                        // Relationship classes must match exactly by equality here; derived
                        // relationship classes are not accepted.
                        if (ECClassHelper.AreEqual(relationshipClass, relationshipInstanceOnA.ClassDefinition))
                            {
                            // B is identified by its class and its instance id. Any positive
                            // direction code, 1 or 2, counts as related.
                            if (InstanceHelper.IsMatchingRelationship(relationshipInstanceOnA, instanceA.ClassDefinition, instanceB.ClassDefinition, instanceB.InstanceId, false) > 0)
                                {
                                return true;
                                }
                            }
                        }
                    }
                }
            else
                {
                foreach (IECRelationshipInstance relationshipInstanceOnA in relationshipInstances)
                    {
                    if (InstanceHelper.IsMatchingRelationship(relationshipInstanceOnA, instanceA.ClassDefinition, instanceB.ClassDefinition, instanceB.InstanceId, false) > 0)
                        {
                        return true;
                        }
                    }
                }
            return false;
            }

        /// <summary>
        /// Verifies that an instance has a relationship of the specified class
        /// </summary>
        /// <param name="instance">Instance.</param>
        /// <param name="relationshipClass">The relationship class to search for.</param>
        /// <returns>true if the instance has the relationship</returns>
        public static bool InstanceHasRelationship(IECInstance instance, IECClass relationshipClass)
            {
            if ((null == instance) || (null == relationshipClass))
                {
                return false;
                }
            IECRelationshipInstanceList relationships = instance.GetRelationshipInstances();
            foreach (IECRelationshipInstance relationship in relationships)
                {
                // This is an exact class match, unlike the Is test used by
                // InstanceIsRelatedToInstance.
                if (ECClassHelper.AreEqual(relationship.ClassDefinition, relationshipClass))
                    {
                    return true;
                    }
                }
            return false;
            }

        /// <summary>
        /// Returns the number of related instances found, which are of the specified class.
        /// </summary>
        /// <param name="instance">The instance from which to search.</param>
        /// <param name="relatedClassAccessor">The class to search for.</param>
        /// <param name="schemaContext">The schema context used to resolve the class.</param>
        /// <returns>the number of related instances found</returns>
        public static int RelatedInstanceCount(IECInstance instance, string relatedClassAccessor, object schemaContext)
            {
            if ((null == instance) || string.IsNullOrEmpty(relatedClassAccessor))
                {
                return 0;
                }

            ClassContainer relatedClassContainer = ClassAccessHelper.Current.GetOrCreateClassContainer(instance.ClassDefinition.Schema, relatedClassAccessor, schemaContext);
            return RelatedInstanceCount(instance, relatedClassContainer.Class);
            }

        /// <summary>
        /// Returns the number of related instances found, which are of the specified class.
        /// </summary>
        /// <param name="instance">The instance from which to search.</param>
        /// <param name="relatedClass">The class to search for.</param>
        /// <returns>the number of related instances found</returns>
        public static int RelatedInstanceCount(IECInstance instance, IECClass relatedClass)
            {
            if ((null == instance) || (null == relatedClass))
                {
                return 0;
                }

            int count = 0;
            IECRelationshipInstanceList relationships = instance.GetRelationshipInstances();
            foreach (IECRelationshipInstance relationship in relationships)
                {
                // The count is per relationship, not per distinct instance. Two relationships to
                // the same instance count twice, and a relationship in either direction counts.
                if ((relationship.Source.ClassDefinition.Is(relatedClass) && relationship.Target.ClassDefinition.Is(instance.ClassDefinition)) ||
                    (relationship.Target.ClassDefinition.Is(relatedClass) && relationship.Source.ClassDefinition.Is(instance.ClassDefinition)))
                    {
                    ++count;
                    }
                }
            return count;
            }

        /// <summary>
        /// Returns True if the element is related to another element of the specified class.
        /// </summary>
        /// <param name="instance">The instance from which to search.</param>
        /// <param name="relationshipClass">The relationship class to search for.</param>
        /// <param name="relatedClass">The related instance class to search for.</param>
        /// <returns>true if the instance with relationship and related classes is found</returns>
        public static bool InstanceIsRelatedToClass(IECInstance instance, IECClass relationshipClass, IECClass relatedClass)
            {
            return InstanceIsRelatedToInstance(instance, relationshipClass, relatedClass, null);
            }

        /// <summary>
        /// Returns True if the element is related to another element of the specified class.
        /// </summary>
        /// <param name="instance">The instance from which to search.</param>
        /// <param name="relationshipClass">The relationship class to search for.</param>
        /// <param name="relatedClass">The related instance class to search for.</param>
        /// <param name="relatedInstanceId">The related instance id to search for.</param>
        /// <returns>true if the instance with relationship, related class and related instance is found</returns>
        public static bool InstanceIsRelatedToInstance(IECInstance instance, IECClass relationshipClass, IECClass relatedClass, string relatedInstanceId)
            {
            if ((null == instance) || (null == relatedClass))
                {
                return false;
                }

            // A null or empty id means any instance of the related class matches.
            bool doNotCheckInstanceId = string.IsNullOrEmpty(relatedInstanceId);

            IECRelationshipInstanceList relationships = instance.GetRelationshipInstances();

            if (relationshipClass == null)
                {
                foreach (IECRelationshipInstance relationship in relationships)
                    {
                    if (IsMatchingRelationship(relationship, instance.ClassDefinition, relatedClass, relatedInstanceId, doNotCheckInstanceId) > 0)
                        {
                        return true;
                        }
                    }
                }
            else
                {
                foreach (IECRelationshipInstance relationship in relationships)
                    {
                    // The relationship filter uses Is, so derived relationship classes also pass.
                    if (relationship.ClassDefinition.Is(relationshipClass) && IsMatchingRelationship(relationship, instance.ClassDefinition, relatedClass, relatedInstanceId, doNotCheckInstanceId) > 0)
                        {
                        return true;
                        }
                    }
                }
            return false;
            }

        /// <summary>
        /// Does two instances have a common element that is connected to both.
        /// </summary>
        /// <param name="instanceA">The first instance.</param>
        /// <param name="instanceB">The second instance.</param>
        /// <param name="relationship1">Instance A could be related to a shared instance using this relationship optionally provide for queries of this class.</param>
        /// <param name="relationship2">Instance B could be related to a shared instance using this relationship optionally provide for queries of this class.</param>
        /// <returns>True if a shared element is found that is connected to both instance A and B, False otherwise.</returns>
        public static bool InstancesAreRelatedToCommonInstance(IECInstance instanceA, IECInstance instanceB, IECClass relationship1, IECClass relationship2)
            {
            var instanceANotNullAndFoundRelationships = instanceA != null;
            var instanceBNotNullAndFoundRelationships = instanceB != null;

            if (!(instanceANotNullAndFoundRelationships && instanceBNotNullAndFoundRelationships))
                {
                return false;
                }

            // Exactly one relationship class given is an error. When both are null, no search is
            // done and the method returns false.
            if ((null == relationship1) && (null != relationship2)
                || (null != relationship1) && (null == relationship2))
                {
                throw ThrowingPolicy.Apply(new RuleExecutionFailureException(
                    string.Format(CultureInfo.CurrentCulture, LocalizedStrings.CanNotFindCommonInstance_MissingRelationship, instanceA.InstanceId, instanceB.InstanceId)));
                }

            IECRelationshipInstanceList relationshipsOnA = instanceA.GetRelationshipInstances();

            // An instance without relationships cannot share a third instance, so the second
            // lookup is skipped.
            if (relationshipsOnA.Count == 0)
                {
                return false;
                }

            IECRelationshipInstanceList relationshipsOnB = instanceB.GetRelationshipInstances();
            if (relationshipsOnB.Count == 0)
                {
                return false;
                }

            if (null != relationship1)
                {
                foreach (IECRelationshipInstance relationshipOnA in relationshipsOnA)
                    {
                    // A's side is tried against relationship1 first. B must then reach the shared
                    // instance through the other class, so relationship1 and relationship2 are
                    // each used once on each side.
                    if (relationshipOnA.ClassDefinition.Is(relationship1))
                        {
                        IECInstance relatedInstance = GetRelatedInstance(instanceA, relationshipOnA);
                        // Reaching B itself does not count as a shared instance. The shared
                        // instance must be a third one.
                        if (IsNotTheSameInstance(instanceB, relatedInstance))
                            {
                            // The shared instance's own class and id are used, so B must point at
                            // that exact instance.
                            if (InstanceIsRelatedToInstance(instanceB, relationship2, relatedInstance.ClassDefinition, relatedInstance.InstanceId))
                                {
                                return true;
                                }
                            }
                        }
                    else if (relationshipOnA.ClassDefinition.Is(relationship2))
                        {
                        IECInstance relatedInstance = GetRelatedInstance(instanceA, relationshipOnA);
                        if (IsNotTheSameInstance(instanceB, relatedInstance))
                            {
                            if (InstanceIsRelatedToInstance(instanceB, relationship1, relatedInstance.ClassDefinition, relatedInstance.InstanceId))
                                {
                                return true;
                                }
                            }
                        }
                    }
                }

            return false;
            }

        /// <summary>
        /// Returns the related instance of a relationship.
        /// </summary>
        /// <param name="instanceA">The instance A.</param>
        /// <param name="relationshipOnA">Relationship A.</param>
        /// <returns>the instance the relationship is related to.</returns>
        private static IECInstance GetRelatedInstance(IECInstance instanceA, IECRelationshipInstance relationshipOnA)
            {
            // Only instance ids are compared. If both ends of the relationship carry A's id, the
            // target is returned.
            if (relationshipOnA.Source.InstanceId == instanceA.InstanceId)
                {
                return relationshipOnA.Target;
                }
            return relationshipOnA.Source;
            }

        /// <summary>
        /// returns true if the given instances do not have the same class and instance id.
        /// </summary>
        /// <param name="instanceB">The instance B.</param>
        /// <param name="relatedInstance">The related instance.</param>
        /// <returns>true if the given instances do not have the same class and instance id.</returns>
        private static bool IsNotTheSameInstance(IECInstance instanceB, IECInstance relatedInstance)
            {
            // Instances count as the same only when both the id and the class match. A shared id
            // on different classes counts as different instances.
            if (instanceB.InstanceId != relatedInstance.InstanceId)
                {
                return true;
                }

            if (!ECClassHelper.AreEqual(instanceB.ClassDefinition, relatedInstance.ClassDefinition))
                {
                return true;
                }

            return false;
            }

        /// <summary>
        /// Determines in which direction a relationship connects the source class and the related class.
        /// </summary>
        /// <param name="relationship">The relationship.</param>
        /// <param name="sourceClass">The source instance class.</param>
        /// <param name="relatedClass">Expected class of the element on the other side of the relationship.</param>
        /// <param name="relatedInstanceId">Instance id of the element on the other side of the relationship.</param>
        /// <param name="doNotCheckInstanceId">if we should not check the specified instance ID parameter.</param>
        /// <returns>
        /// returns -1 if the relationship between the source and related instance is not compatible,
        /// 1 if the relationship source class is related class and the relationship target class is source class,
        /// 2 if the relationship target class is related class and the relationship source class is source class
        /// </returns>
        internal static int IsMatchingRelationship(IECRelationshipInstance relationship, IECClass sourceClass, IECClass relatedClass, string relatedInstanceId, bool doNotCheckInstanceId)
            {
            // Direction 1 is checked first. A relationship where both ends fit both classes
            // reports 1.
            if (relationship.Source.ClassDefinition.Is(relatedClass) && relationship.Target.ClassDefinition.Is(sourceClass))
                {
                // With doNotCheckInstanceId false and a null relatedInstanceId, this matches only
                // an end whose id is also null.
                if (doNotCheckInstanceId || (relationship.Source.InstanceId == relatedInstanceId))
                    {
                    return 1;
                    }
                }

            if (relationship.Target.ClassDefinition.Is(relatedClass) && relationship.Source.ClassDefinition.Is(sourceClass))
                {
                if (doNotCheckInstanceId || (relationship.Target.InstanceId == relatedInstanceId))
                    {
                    return 2;
                    }
                }
            return -1;
            }

        #endregion // RELATIONSHIP COMPARISONS

        #region Misc

        /// <summary>
        /// Tries to get a unit of measure from the ECPropertyValue.
        /// </summary>
        /// <param name="propertyValue">The property value which has the unit attribute defined in its schema.</param>
        /// <param name="unitOfPropertyValue">The unit corresponding to the display label of the unit as defind in the schema.</param>
        /// <returns>true if unit was found, false otherwise.</returns>
        private static bool TryGetUnit(IECPropertyValue propertyValue, ref Unit unitOfPropertyValue)
            {
            // A failed lookup leaves the unit as NONE rather than null, except when the manager
            // itself returns null.
            unitOfPropertyValue = StandardUnits.NONE;

            // get schema of the property value
            IECClass ecClass = propertyValue.Property.ClassDefinition;
            if (null == ecClass)
                {
                return false;
                }

            IECSchema schema = ecClass.Schema;
            if (null == schema)
                {
                return false;
                }

            // look up the unit through the schema's units manager
            unitOfPropertyValue = ECSchemaUnitsManager.GetManagerForSchema(schema).GetUnit(propertyValue);
            if (null == unitOfPropertyValue)
                {
                return false;
                }

            return true;
            }

        /// <summary>
        /// Checks for nulls and take apropriate action.
        /// </summary>
        /// <param name="propertyValueA">The first property value.</param>
        /// <param name="propertyValueB">The second property value.</param>
        /// <param name="returnValue">The return value for the test (meaningful only if the method returns true).</param>
        /// <param name="returnTrueForNullValues">indicates whether the method should consider null == null to return success.</param>
        /// <returns>true if the test is complete, false if we should perform the comparison to return the result.</returns>
        private static bool NullCheck(IECPropertyValue propertyValueA, IECPropertyValue propertyValueB, out bool returnValue, bool returnTrueForNullValues)
            {
            // The reference-null checks must come before the IsNull checks, which read members of
            // both values.
            if (null == propertyValueA && null == propertyValueB)
                {
                returnValue = returnTrueForNullValues;
                return true;
                }

            if (null == propertyValueA || null == propertyValueB)
                {
                returnValue = false;
                return true;
                }

            // Two IsNull values follow the same rule as two null references, so callers see no
            // difference between them.
            if (propertyValueA.IsNull && propertyValueB.IsNull)
                {
                returnValue = returnTrueForNullValues;
                return true;
                }

            if (propertyValueA.IsNull || propertyValueB.IsNull)
                {
                returnValue = false;
                return true;
                }

            // When the method returns false, returnValue is still assigned, because it is an out
            // parameter. Callers must ignore it in that case.
            returnValue = false;
            return false;
            }

        // for expressing a relative tolerance.
        private static double relTol = 1.0E-13;

        #endregion
        }
    }
