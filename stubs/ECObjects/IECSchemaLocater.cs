// Stand-in for the EC object framework: something that finds a schema by name for the framework's lookups.
namespace Bentley.ECObjects.Schema
{
    public interface IECSchemaLocater
    {
        /// <summary>The schema of that name and version, or null when this locater has none.</summary>
        IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor);
    }
}
