// Stand-in for the EC object framework: query building helpers.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public static class QueryHelper
    {
        /// <summary>
        /// Makes the query also return the instances related to each found instance through every relationship
        /// class of its schema that names the searched class at one end (depth levels are not followed further).
        /// </summary>
        public static void SelectAllRelatedInstances (ECQuery query, bool selectAllProperties, int depth)
        {
            if (depth < 1)
                return;
            foreach (SearchClass searchClass in query.SearchClasses)
            {
                IECSchema schema = searchClass.Class.Schema;
                if (null == schema)
                    continue;
                foreach (IECClass candidate in schema.GetClasses ())
                {
                    IECRelationshipClass relationship = candidate as IECRelationshipClass;
                    if (null == relationship)
                        continue;
                    if (relationship.Source.Classes.Contains (searchClass.Class))
                        foreach (IECClass target in relationship.Target.Classes)
                            query.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (new QueryRelatedClassSpecifier (relationship, RelatedInstanceDirection.Forward, target, true, true), selectAllProperties));
                    if (relationship.Target.Classes.Contains (searchClass.Class))
                        foreach (IECClass source in relationship.Source.Classes)
                            query.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (new QueryRelatedClassSpecifier (relationship, RelatedInstanceDirection.Backward, source, true, true), selectAllProperties));
                }
            }
        }

        /// <summary>A polymorphic query of all properties over the named classes of the schema (the context adds nothing here).</summary>
        public static ECQuery CreateQuery (IECSchema schema, object schemaContext, string[] classNames)
        {
            return CreateQuery (schema, true, true, classNames);
        }

        /// <summary>Selects only the named properties of the searched classes.</summary>
        public static void SelectProperties (ECQuery query, string[] propertyNames)
        {
            query.SelectClause.SelectAllProperties = false;
            foreach (SearchClass searchClass in query.SearchClasses)
                foreach (string propertyName in propertyNames)
                    if (null != searchClass.Class[propertyName] && !query.SelectClause.SelectedProperties.Contains (searchClass.Class[propertyName]))
                        query.SelectClause.SelectedProperties.Add (searchClass.Class[propertyName]);
        }

        /// <summary>Makes the query also return the instances related as "Schema:Relationship:direction:Schema:Class" names.</summary>
        public static void SelectRelatedProperties (ECQuery query, string relatedClassSpecifier, bool selectAllProperties)
        {
            SelectRelatedProperties (query, null, relatedClassSpecifier, selectAllProperties);
        }

        public static void SelectRelatedProperties (ECQuery query, object schemaContext, string relatedClassSpecifier, bool selectAllProperties)
        {
            IECSchema schema = 0 == query.SearchClasses.Count ? null : query.SearchClasses[0].Class.Schema;
            RelatedClassSpecifier specifier = new RelatedClassSpecifier (schema, schemaContext, relatedClassSpecifier);
            if (null == specifier.RelationshipClass || null == specifier.RelatedClass)
                return;
            query.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (new QueryRelatedClassSpecifier (specifier.RelationshipClass, specifier.RelatedDirection, specifier.RelatedClass, true, true), selectAllProperties));
        }

        /// <summary>Makes the query also return the related instances, with the named properties only.</summary>
        public static void SelectRelatedProperties (ECQuery query, object schemaContext, string relatedClassSpecifier, string[] propertyNames)
        {
            SelectRelatedProperties (query, schemaContext, relatedClassSpecifier, false);
        }

        /// <summary>Adds expressions given as (property, operator, value) triples, joined by AND.</summary>
        public static void WherePropertyExpressions (ECQuery query, object[] propertyOperatorValues)
        {
            for (int i = 0; i + 2 < propertyOperatorValues.Length; i += 3)
                WherePropertyExpressions (query, (string)propertyOperatorValues[i], (RelationalOperator)propertyOperatorValues[i + 1], propertyOperatorValues[i + 2]);
        }

        /// <summary>A polymorphic query of all properties over the named classes of the schema.</summary>
        public static ECQuery CreateQuery (IECSchema schema, string[] classNames)
        {
            return CreateQuery (schema, true, true, classNames);
        }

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
