// Stand-in for the EC object framework: a schema, a named set of classes.
using System.Collections.Generic;

namespace Bentley.ECObjects.Schema
{
    public interface IECSchema : IEnumerable<IECClass>, IExtensibleMetadata
    {
        string Name { get; }
        /// <summary>The schema name with its version, "Name.01.00"; the name alone when it has no version.</summary>
        string FullName { get; }
        /// <summary>The label shown for the schema; its name when none is set.</summary>
        string DisplayLabel { get; }
        string Description { get; }
        /// <summary>The relationship classes of this schema (and the given ones) that take the class at that end
        /// (either end for Both) and, when given, the other class at the opposite end.</summary>
        IECRelationshipClass[] GetRelationshipClasses (IECClass ecClass, RelationshipEndpoint endpoint, IECClass otherClass, IECSchema[] otherSchemas);
        void AddClass (IECClass ecClass);
        IECClass this[string className] { get; }
        /// <summary>The class of that name; null when the schema has none.</summary>
        IECClass GetClass (string className);
        IEnumerable<IECClass> Classes { get; }
        IECClass[] GetClasses ();
        /// <summary>The classes that are domain classes (not structs or custom attributes).</summary>
        IECClass[] GetDomainClasses ();
        int VersionMajor { get; }
        int VersionMinor { get; }
        /// <summary>The schemas this one references.</summary>
        IECSchema[] GetReferencedSchemas ();
        /// <summary>The schema's custom attribute of that class; null when it has none.</summary>
        Bentley.ECObjects.Instance.IECInstance GetCustomAttributes (string className);
        /// <summary>The supplemental schemas applied to this schema; null when none are.</summary>
        SupplementalSchemaInfo SupplementalInformation { get; }
    }
}
