// Stand-in for the EC object framework: lets a schema cache key schemas and fetch them back by key.
namespace Bentley.ECObjects.Schema
{
    public abstract class SchemaCacheAdapter
    {
        public abstract string GetKeyForSchema (IECSchema schema);

        public abstract IECSchema GetSchemaByKey (string schemaKey);
    }
}
