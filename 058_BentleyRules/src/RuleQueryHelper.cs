using System;
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.Common.Serialization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Exceptions;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.EC.Persistence.Operations;

namespace Bentley.Rules
{
    /// <summary>
    /// Helper methods to query for Rule Framework classes.
    /// </summary>
    public static class RuleQueryHelper
    {
        /// <summary>
        /// Queries for condition classes.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public static IList<IECInstance> QueryForConditions(RepositoryConnection connection)
        {
            // This overload does not check connection; a null connection reaches the persistence
            // service.
            ECQuery query = BuildConditionQuery();
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            return instances;
        }

        /// <summary>
        /// Builds a query to get condition classes from model data.
        /// </summary>
        /// <returns></returns>
        public static ECQuery BuildConditionQuery()
        {
            return BuildQueryForClasses(RuleClasses.RuleSchema(),
                "RuleConditionStatement", "RuleConditionGroup");
        }

        /// <summary>
        /// Queries for action classes.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        public static IList<IECInstance> QueryForActions(RepositoryConnection connection)
        {
            ECQuery query = BuildActionQuery();
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            return instances;
        }

        /// <summary>
        /// Builds a query to get action classes from model data.
        /// </summary>
        /// <returns></returns>
        public static ECQuery BuildActionQuery()
        {
            return BuildQueryForClasses(RuleClasses.RuleSchema(),
                "RuleActionStatement", "RuleActionGroup");
        }

        /// <summary>
        /// Queries for parameters.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parameterType">Type of the parameter.</param>
        /// <param name="isForLeftHandSide">if set to <c>true</c> then get only rules where the SupportsAssignment property is <c>true</c>.</param>
        /// <returns></returns>
        public static IList<IECInstance> QueryForParameters(RepositoryConnection connection, Type parameterType, bool isForLeftHandSide)
        {
            if (null == connection)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("connection"));
            }

            if(null == parameterType)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("parameterType"));
            }

            // The type is matched by FullName against ReplacementType.Type.
            ECQuery query = BuildParameterQuery(parameterType.FullName, isForLeftHandSide);
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            return instances;
        }

        /// <summary>
        /// Queries for parameters.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="parameterTypeFullName">The parameter type full name.</param>
        /// <param name="isForLeftHandSide">if set to <c>true</c> then get only rules where the SupportsAssignment property is <c>true</c>.</param>
        /// <returns></returns>
        public static IList<IECInstance> QueryForParameters(RepositoryConnection connection, string parameterTypeFullName, bool isForLeftHandSide)
        {
            if (null == connection)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("connection"));
            }

            ECQuery query = BuildParameterQuery(parameterTypeFullName, isForLeftHandSide);
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            return instances;
        }

        /// <summary>
        /// Builds a query to get parameter classes from model data.
        /// </summary>
        /// <param name="parameterType">Type of the parameter being queried for.</param>
        /// <param name="isForLeftHandSide">if set to <c>true</c> the query will return only those rules where SupportsAssignment is true.</param>
        /// <returns></returns>
        public static ECQuery BuildParameterQuery(Type parameterType, bool isForLeftHandSide)
        {
            if (null == parameterType)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("parameterType"));
            }

            return RuleQueryHelper.BuildParameterQuery(parameterType.FullName, isForLeftHandSide);
        }

        /// <summary>
        /// Builds a query to get parameter classes from model data.
        /// </summary>
        /// <param name="parameterTypeFullName">Full type name of the parameter being queried for.</param>
        /// <param name="isForLeftHandSide">if set to <c>true</c> the query will return only those rules where SupportsAssignment is true.</param>
        /// <returns></returns>
        public static ECQuery BuildParameterQuery(string parameterTypeFullName, bool isForLeftHandSide)
        {
            ECQuery query = new ECQuery(new IECClass[] { RuleClasses.CodeReplacementStatement });
            query.SelectClause.SelectAllProperties = true;
            query.OrderBy.Add(new OrderByItem("Name"));

            // A null name compares ReplacementType.Type against null rather than throwing.
            Expression expression = new Expression(RelationalOperator.EQ, "ReplacementType.Type", parameterTypeFullName);
            query.WhereClause.Add(expression);

            if (isForLeftHandSide)
            {
                // Left-hand-side parameters are restricted to those that can be assigned to.
                QueryHelper.WherePropertyExpressions(query, "SupportsAssignment", RelationalOperator.EQ, true);
            }

            return query;
        }

        /// <summary>
        /// Queries the rules.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static IList<IECInstance> QueryForRules(RepositoryConnection connection)
        {
            if (null == connection)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("connection"));
            }

            ECQuery query = RuleQueryHelper.BuildRulesQuery();
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            return instances;
        }

        /// <summary>
        /// Builds the rules query.
        /// </summary>
        /// <returns></returns>
        public static ECQuery BuildRulesQuery()
        {
            return BuildQueryForClasses(RuleClasses.RuleSchema(), "Rule");
        }

        /// <summary>
        /// Queries for rule set.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="ruleSetName">Name of the rule set.</param>
        /// <returns>
        /// If the item is found, an IECInstance representing the rule set is returned; otherwise null.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// 	<para><paramref name="connection"/> is null.</para>
        /// 	<para>-or-</para>
        /// 	<para><paramref name="ruleSetName"/> is null or empty.</para>
        /// </exception>
        public static IECInstance QueryForRuleSet(RepositoryConnection connection, string ruleSetName)
        {
            if (null == connection)
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("connection"));
            }

            if (string.IsNullOrEmpty(ruleSetName))
            {
                throw ThrowingPolicy.Apply(new ArgumentNullException("ruleSetName"));
            }

            ECQuery query = BuildRuleSetQuery(ruleSetName);
            IList<IECInstance> instances = new List<IECInstance>();

            ExecuteQuery(connection, query, ref instances);

            // Zero matches or duplicate names both return null, so an ambiguous name is treated as
            // not found.
            if (instances.Count == 1)
            {
                return instances[0];
            }

            return null;
        }

        /// <summary>
        /// Builds a rule set query based on the name given
        /// </summary>
        /// <param name="ruleSetName"></param>
        /// <returns></returns>
        public static ECQuery BuildRuleSetQuery(string ruleSetName)
        {
            ECQuery ruleQuery = new ECQuery(new IECClass[] { RuleClasses.RuleSet });
            ruleQuery.SelectClause.SelectAllProperties = true;

            QueryHelper.WherePropertyExpressions(ruleQuery, "Name", RelationalOperator.EQ, ruleSetName);
            return ruleQuery;
        }

        private static ECQuery BuildQueryForClasses(IECSchema ruleSchema, params string[] classNames)
        {
            // The boolean flags go to QueryHelper.CreateQuery unchanged; their meaning is defined
            // there.
            ECQuery query = QueryHelper.CreateQuery(ruleSchema, false, true, classNames);
            return query;
        }

        private static void ExecuteQuery(RepositoryConnection connection, ECQuery query, ref IList<IECInstance> instances)
        {
            // Execute the query
            using (QueryResults queryResults = PersistenceServiceFactory.GetService().ExecuteQuery(connection, query, 100))
            {
                // Go thru the list of get and instance from each class
                foreach (IECInstance instance in queryResults.ElementsInAllPages)
                {
                    // Appends to the caller's list, so existing contents are kept; the ref is
                    // never reassigned.
                    instances.Add(instance);
                }
            }
        }
    }
}
