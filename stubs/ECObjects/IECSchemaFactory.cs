// Stand-in for the EC framework: the factory schema deserialization calls to make schemas, classes and properties.
namespace Bentley.ECObjects.Schema
{
    public interface IECSchemaFactory
    {
        IECSchema CreateSchema(string schemaName, int versionMajor, int versionMinor, string nameSpacePrefix);
        IECClass CreateClass(IECSchema schema, string className, IECClass baseClass, bool isStruct);
        IECRelationshipClass CreateRelationshipClass(IECSchema schema, string className, IECClass baseClass);
        IECProperty CreateProperty(IECClass ecClass, string propertyName, IECType propertyType);
    }
}
