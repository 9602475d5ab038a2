// Stand-in for the EC object framework: queries of how many instances each class of a repository holds.
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.ECObjects.Standards
{
    public static class InstanceCountHelper
    {
        /// <summary>True when the repository holds the standard classes schema, whose InstanceCount class it answers.</summary>
        public static bool InstanceCountIsSupported (RepositoryConnection connection)
        {
            foreach (IECSchema schema in PersistenceServiceFactory.GetService ().GetConnectionSchemas (connection))
                if (schema.Name == StandardClassesHelper.InstanceCountClass.Schema.Name)
                    return true;
            return false;
        }

        /// <summary>A query of the InstanceCount class (one row per class: schema name, class name, count).</summary>
        public static ECQuery CreateInstanceCountQuery (IECSchema schema)
        {
            ECQuery query = new ECQuery ();
            query.SearchClasses.Add (new SearchClass (StandardClassesHelper.InstanceCountClass, false));
            query.SelectClause.SelectAllProperties = true;
            return query;
        }
    }
}
