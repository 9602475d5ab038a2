/*
 * Turns EC query where criteria into TokenSequence SQL fragments. The public entry point walks a
 * criteria list and dispatches each criterion on its exact runtime type to an instance-id,
 * property-expression, related-criterion or nested-criteria handler. It joins the non-empty
 * fragments with the logical operator stored before each index and wraps the result in brackets.
 * Related criteria emit no tokens; instead they add WhereJoin entries to the caller's list, and
 * their own criteria go through a second private overload pair that qualifies property names with
 * schema and class and accepts no custom processor. Null right-hand values become IsNull or
 * IsNotNull comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.EC.SchemaMapping.SQLBuilder;
using System.Collections.Generic;
using Bentley.EC.SchemaMapping;
using Bentley.Logging;

namespace Bentley.SQLECPlugin
    {
    /// <summary>
    /// The class holds no state, so the only thing shared between calls is the joins list the
    /// caller passes by ref.
    /// </summary>
    [CLSCompliant(false)]
    public static class WhereClauseSequenceBuilder
        {
        /// <summary>
        /// Creates a <see cref="TokenSequence"/> representing the <see cref="WhereCriteria"/>
        /// </summary>
        /// <param name="whereCriteria">Where criteria to convert</param>
        /// <param name="customProcessor">Custom processor which will be executed if an unknown where criterion object is found</param>
        /// <param name="ecClass">Target ecclass of the query [used to figure out the relationship when exporting]</param>
        /// <param name="joins">The joins necessary for the where clause.</param>
        /// <exception cref="UnsupportedWhereClauseExpressionException">if invalid LHS is used or any where criterias are not supported</exception>
        public static TokenSequence WhereCriteriaToTokenSequence(WhereCriteria whereCriteria, ModifyWhereClause customProcessor, IECClass ecClass, ECQuery ecQuery, ref List<WhereJoin> joins)
            {
            // Null or empty criteria return an empty sequence with no brackets, which callers can
            // detect through Length 0.
            TokenSequence whereClause = new TokenSequence();
            if (whereCriteria == null || whereCriteria.Count == 0)
                return whereClause;

            // An operator is written only after some fragment already exists, so criteria that
            // yield null or empty output (related criteria) leave no dangling operator. The
            // operator taken is the one stored before index i, even when the criterion just before
            // it was skipped: for A, R, B with AND before R and OR before B, the output is "(A OR
            // B)".
            bool shouldAppendOperator = false;
            for (int i = 0; i < whereCriteria.Count; i++)
                {
                TokenSequence criterionWhere = WhereCriterionToTokenSequence(whereCriteria[i], customProcessor, ecClass, ecQuery, ref joins);
                if (criterionWhere != null && criterionWhere.Length > 0)
                    {
                    if (shouldAppendOperator)
                        {
                        LogicalOperator op = whereCriteria.GetLogicalOperatorBefore(i);
                        whereClause.AppendLogicalOperator(op.ToString());
                        }
                    else
                        {
                        shouldAppendOperator = true;
                        }
                    whereClause.AppendSequence(criterionWhere);
                    }
                }

            // Brackets keep the group intact when it is nested or combined with other clauses.
            // When every criterion was skipped, the wrapper stays empty.
            TokenSequence wrapper = new TokenSequence();
            if (whereClause.Length > 0)
                {
                wrapper.AppendOpenBracket();
                wrapper.AppendSequence(whereClause);
                wrapper.AppendCloseBracket();
                }

            return wrapper;
            }

        private static TokenSequence WhereCriterionToTokenSequence(WhereCriterion whereCriterion, ModifyWhereClause customProcessor, IECClass ecClass, ECQuery ecQuery, ref List<WhereJoin> joins)
            {
            // The comparisons use exact type equality rather than "is", so subclasses of these
            // types skip these branches and fall through to the custom processor or the exception.
            Type criterionType = whereCriterion.GetType();
            if (typeof(ECInstanceIdExpression) == criterionType)
                return InstanceIDExpressionToTokenSequence(whereCriterion as ECInstanceIdExpression);
            else if (typeof(PropertyAccessorExpression) == criterionType || typeof(PropertyExpression) == criterionType || typeof(Expression) == criterionType)
                return PropertyExpressionToTokenSequence(whereCriterion as Expression);
            else if (typeof(RelatedCriterion) == criterionType)
                {
                // A related criterion only adds joins; returning null tells the caller to skip it
                // without writing an operator.
                RelatedCriterionToTokenSequence(whereCriterion as RelatedCriterion, ecClass, ref joins);
                return null;
                }
            else if (typeof(WhereCriteria) == criterionType)
                return WhereCriteriaToTokenSequence(whereCriterion as WhereCriteria, customProcessor, ecClass, ecQuery, ref joins);

            else if (customProcessor != null)
                return customProcessor(whereCriterion, ecQuery);

            // Reached only for unmatched types when there is no custom processor.
            throw new NotImplementedException
                (
                string.Format(CultureInfo.InvariantCulture, LocalizedStrings.UnknownTypeOfExpressionFound0, whereCriterion)
                );
            }

        /// <summary>
        /// Used for related and relationship criteria. It has no custom processor and no joins
        /// list, so a nested related criterion or any unknown type throws NotImplementedException.
        /// Every fragment is appended with its operator, because the handlers here never return
        /// null.
        /// </summary>
        private static TokenSequence WhereCriteriaToTokenSequence(WhereCriteria whereCriteria, IECClass ecClass)
            {
            TokenSequence whereClause = new TokenSequence();
            if (whereCriteria == null || whereCriteria.Count == 0)
                return whereClause;

            bool shouldAppendOperator = false;
            for (int i = 0; i < whereCriteria.Count; i++)
                {
                TokenSequence criterionWhere = WhereCriterionToTokenSequence(whereCriteria[i], ecClass);
                if (shouldAppendOperator)
                    {
                    LogicalOperator op = whereCriteria.GetLogicalOperatorBefore(i);
                    whereClause.AppendLogicalOperator(op.ToString());
                    }
                else
                    {
                    shouldAppendOperator = true;
                    }
                whereClause.AppendSequence(criterionWhere);
                }

            TokenSequence wrapper = new TokenSequence();
            if (whereClause.Length > 0)
                {
                wrapper.AppendOpenBracket();
                wrapper.AppendSequence(whereClause);
                wrapper.AppendCloseBracket();
                }

            return wrapper;
            }

        /// <summary>
        /// Property names are qualified with "SchemaFullName:ClassName", so property Diameter on
        /// class Pipe becomes "&lt;schema full name&gt;:Pipe:Diameter". A property expression
        /// therefore needs a non-null ecClass.
        /// </summary>
        private static TokenSequence WhereCriterionToTokenSequence(WhereCriterion whereCriterion, IECClass ecClass)
            {
            Type criterionType = whereCriterion.GetType();
            if (typeof(ECInstanceIdExpression) == criterionType)
                return InstanceIDExpressionToTokenSequence(whereCriterion as ECInstanceIdExpression);
            else if (typeof(PropertyAccessorExpression) == criterionType || typeof(PropertyExpression) == criterionType || typeof(Expression) == criterionType)
                return PropertyExpressionToTokenSequence(whereCriterion as Expression, ecClass.Schema.FullName + ":" + ecClass.Name);
            else if (typeof(WhereCriteria) == criterionType)
                return WhereCriteriaToTokenSequence(whereCriterion as WhereCriteria, ecClass);

            throw new NotImplementedException
                (
                string.Format(CultureInfo.InvariantCulture, LocalizedStrings.UnknownTypeOfExpressionFound0, whereCriterion)
                );
            }

        /// <summary>
        /// Only the LHS_ECInstanceID left side with EQ, IN or NOTIN is accepted. The ids are copied
        /// into a list and compared against the fixed column reference INSTANCE_ID.
        /// </summary>
        private static TokenSequence InstanceIDExpressionToTokenSequence(ECInstanceIdExpression expression)
            {
            if (expression.LeftSideString != ECInstanceIdExpression.LHS_ECInstanceID)
                throw new UnsupportedWhereClauseExpressionException(expression, string.Format(CultureInfo.InvariantCulture, LocalizedStrings.LeftSideOfExpressionIsNotEqualTo0, ECInstanceIdExpression.LHS_ECInstanceID));

            if (expression.Operator != RelationalOperator.EQ && expression.Operator != RelationalOperator.IN && expression.Operator != RelationalOperator.NOTIN)
                throw new UnsupportedWhereClauseExpressionException(expression, string.Format(CultureInfo.InvariantCulture, LocalizedStrings.Operator0IsNotSupportedForECInstanceIDExpression, expression.Operator));

            List<object> instanceIDs = new List<object>(expression.InstanceIdSet);
            return BuildWhereForMultiFieldMap("INSTANCE_ID", expression.Operator, instanceIDs);
            }

        /// <summary>
        /// Throws NotSupportedException if the caller supplied no joins list. Each criteria set is
        /// converted only when it is non-empty, so a join's filter can be null. The join from the
        /// query class to the relationship class is added before the join to the related class.
        /// </summary>
        private static void RelatedCriterionToTokenSequence(RelatedCriterion criterion, IECClass ecClass, ref List<WhereJoin> joins)
            {
            if (joins == null)
                throw new NotSupportedException();

            TokenSequence relatedWhereClause = null;
            TokenSequence relationshipWhereClause = null;
            RelatedClassSpecifier classSpecifier = criterion.RelatedClassSpecifier;

            if (criterion.RelatedWhereCriteria != null && criterion.RelatedWhereCriteria.Count > 0)
                relatedWhereClause = WhereCriteriaToTokenSequence(criterion.RelatedWhereCriteria, classSpecifier.RelatedClass);

            if (criterion.RelationshipWhereCriteria != null && criterion.RelationshipWhereCriteria.Count > 0)
                relationshipWhereClause = WhereCriteriaToTokenSequence(criterion.RelationshipWhereCriteria, classSpecifier.RelationshipClass);

            if (classSpecifier.RelationshipClass != null)
                joins.Add(new WhereJoin(ecClass, classSpecifier.RelationshipClass, relationshipWhereClause));

            if (classSpecifier.RelatedClass != null)
                joins.Add(new WhereJoin(classSpecifier.RelationshipClass, classSpecifier.RelatedClass, relatedWhereClause));
            }

        private static TokenSequence PropertyExpressionToTokenSequence(Expression expression)
            {
            return PropertyExpressionToTokenSequence(expression, null);
            }

        /// <summary>
        /// For a PropertyExpression the name comes from LeftSideProperty and is prefixed with a
        /// non-empty context. Other expressions take their name from LeftSide, where no context is
        /// applied.
        /// </summary>
        private static TokenSequence PropertyExpressionToTokenSequence(Expression expression, string context)
            {
            string name;
            PropertyExpression pe = expression as PropertyExpression;
            if (pe != null)
                {
                name = pe.LeftSideProperty.Name;
                name = String.IsNullOrEmpty(context) ? name : context + ":" + name;
                }
            else
                {
                name = GetPropertyNameFromLeftSide(expression.LeftSide);
                }

            // A null or DBNull right side cannot be compared by value, so the operator is mapped
            // to IsNull or IsNotNull instead.
            object rhs = expression.RightSide;
            if (rhs == null || rhs is DBNull)
                {
                return BuildWhereForUnaryOp(name, expression.Operator);
                }

            bool hasNull = false;
            bool hasNotNull = false;

            // A single null IECPropertyValue is treated like a null right side. An object array is
            // scanned for null and non-null entries, and any other value counts as non-null.
            if (rhs is IECPropertyValue)
                {
                if (((IECPropertyValue)rhs).IsNull)
                    {
                    return BuildWhereForUnaryOp(name, expression.Operator);
                    }
                hasNotNull = true;
                }
            else if (rhs is Object [])
                {
                CheckForNullValues((Object[])rhs, out hasNull, out hasNotNull);
                }
            else
                {
                hasNotNull = true;
                }

            // This covers an array whose entries are all null and also an empty array, since the
            // scan leaves hasNotNull false in both cases; either gives a unary null test.
            if (!hasNotNull)
                return BuildWhereForUnaryOp(name, expression.Operator);

            // A mixed array, such as {1, null, 3} with IN, becomes "(name IsNull OR name In 1,
            // null, 3)". The value list is not filtered, so the null entry stays in it.
            if (hasNull)
                return BuildWhereForUnaryAndMixedFieldMap(name, expression.Operator, GetValuesFromRightSide(rhs));

            return BuildWhereForMultiFieldMap(name, expression.Operator, GetValuesFromRightSide(expression.RightSide));
            }

        /// <summary>
        /// The scan stops as soon as both flags are set, because further entries cannot change the
        /// result.
        /// </summary>
        private static void CheckForNullValues(object[] asObjectArray, out bool hasNull, out bool hasNotNull)
            {
            hasNull = false;
            hasNotNull = false;
            foreach (object o in asObjectArray)
                {
                if (o == null
                    || o is DBNull
                    || (o is IECPropertyValue && ((IECPropertyValue)o).IsNull)
                    )
                    {
                    hasNull = true;
                    if (hasNotNull)
                        break;
                    }
                else
                    {
                    hasNotNull = true;
                    if (hasNull)
                        break;
                    }
                }
            }

        /// <summary>
        /// Only these eight operators have a value form. Any other operator, including NE, throws
        /// ArgumentException once non-null values reach BuildWhereForMultiFieldMap.
        /// </summary>
        private static ValueComparisonOperation RelationalOperator2ValueComparisonOperation(RelationalOperator ro)
            {
            switch (ro)
                {
                case RelationalOperator.IN:
                    return ValueComparisonOperation.In;
                case RelationalOperator.NOTIN:
                    return ValueComparisonOperation.NotIn;
                case RelationalOperator.EQ:
                    return ValueComparisonOperation.Equals;
                case RelationalOperator.LIKE:
                    return ValueComparisonOperation.Like;
                case RelationalOperator.GE:
                    return ValueComparisonOperation.GE;
                case RelationalOperator.LE:
                    return ValueComparisonOperation.LE;
                case RelationalOperator.GT:
                    return ValueComparisonOperation.GT;
                case RelationalOperator.LT:
                    return ValueComparisonOperation.LT;
                default:
                    throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, LocalizedStrings.SqlECPluginDoesnTSupportRelationalOperatorValue0, ro));
                }
            }

        /// <summary>
        /// EQ and IN against null mean IsNull, and NOTIN and NE mean IsNotNull. Ordering operators
        /// such as LT have no null form and throw.
        /// </summary>
        private static ValueComparisonOperation RelationalOperator2UnaryValueComparisonOperation(RelationalOperator ro)
            {
            switch (ro)
                {
                case RelationalOperator.EQ:
                case RelationalOperator.IN:
                    return ValueComparisonOperation.IsNull;
                case RelationalOperator.NOTIN:
                case RelationalOperator.NE:
                    return ValueComparisonOperation.IsNotNull;
                default:
                    throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, LocalizedStrings.SqlECPluginDoesnTSupportRelationalOperatorValue0, ro));
                }
            }

        /// <summary>
        /// Emits the property reference, the operator and the value list with no surrounding
        /// brackets.
        /// </summary>
        private static TokenSequence BuildWhereForMultiFieldMap(string name, RelationalOperator op, List<object> values)
            {
            TokenSequence token = new TokenSequence();
            token.AppendPropertyReference(name);
            token.AppendRelationalOperator(RelationalOperator2ValueComparisonOperation(op));
            token.AppendValuesList(values);
            return token;
            }

        /// <summary>
        /// The OR is bracketed so that an enclosing AND cannot bind to only one side. For NOTIN the
        /// result is "(name IsNotNull OR name NotIn values)".
        /// </summary>
        private static TokenSequence BuildWhereForUnaryAndMixedFieldMap(string name, RelationalOperator op, List<object> values)
            {
            TokenSequence token = new TokenSequence();
            token.AppendOpenBracket();
            token.AppendSequence(BuildWhereForUnaryOp(name, op));
            token.AppendLogicalOperator(" OR ");
            token.AppendSequence(BuildWhereForMultiFieldMap(name, op, values));
            token.AppendCloseBracket();
            return token;
            }

        private static TokenSequence BuildWhereForUnaryOp(string name, RelationalOperator op)
            {
            TokenSequence token = new TokenSequence();
            token.AppendPropertyReference(name);
            token.AppendRelationalOperator(RelationalOperator2UnaryValueComparisonOperation(op));
            return token;
            }

        /// <summary>
        /// An IECProperty yields its Name, and a non-empty string is used as given. Null, empty or
        /// any other type throws UnsupportedWhereClauseExpressionException.
        /// </summary>
        private static string GetPropertyNameFromLeftSide(object p)
            {
            IECProperty property = p as IECProperty;
            if (property != null)
                {
                return property.Name;
                }

            string leftSide = p as string;
            if (!string.IsNullOrEmpty(leftSide))
                {
                return leftSide;
                }

            throw new UnsupportedWhereClauseExpressionException(p, LocalizedStrings.LeftSideOfExpressionIsUnknown);
            }

        /// <summary>
        /// Converts the right side object into a list of values
        /// </summary>
        private static List<object> GetValuesFromRightSide(object p)
            {
            // Strings are tested before IEnumerable because a string enumerates as characters and
            // must stay one value. Enumerables are flattened one level, with IECPropertyValue
            // items converted through ECTypeConverter.
            List<object> _ret = new List<object>();

            IECPropertyValue ecPropValue = p as IECPropertyValue;
            if (ecPropValue != null)
                {
                _ret.Add(ECTypeConverter.FromECPropertyValue(ecPropValue));
                }
            else if (p is string)
                {
                _ret.Add(p);
                }
            else if (p is IEnumerable)
                {
                foreach (object _obj in (IEnumerable)p)
                    {
                    ecPropValue = _obj as IECPropertyValue;
                    if (ecPropValue == null)
                        _ret.Add(_obj);
                    else
                        _ret.Add(ECTypeConverter.FromECPropertyValue(ecPropValue));
                    }
                }
            else
                {
                _ret.Add(p);
                }
            return _ret;
            }
        }
    }
