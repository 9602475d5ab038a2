// Stand-in for the EC object framework: query building helpers.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public static class QueryHelper
    {
        /// <summary>A query over the named classes of the schema (unknown names are skipped).</summary>
        public static ECQuery CreateQuery (IECSchema schema, bool polymorphic, bool selectAllProperties, params string[] classNames)
        {
            ECQuery query = new ECQuery ();
            foreach (string className in classNames)
            {
                IECClass ecClass = schema.GetClass (className);
                if (null != ecClass)
                    query.SearchClasses.Add (new SearchClass (ecClass, polymorphic));
            }
            query.SelectClause.SelectAllProperties = selectAllProperties;
            return query;
        }

        /// <summary>Adds "property operator value" to the query's where clause (joined by AND).</summary>
        public static void WherePropertyExpressions (ECQuery query, string propertyAccessString, RelationalOperator relationalOperator, object value)
        {
            query.WhereClause.Add (new Expression (propertyAccessString, relationalOperator, value));
        }
    }
}
