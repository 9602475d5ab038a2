// Stand-in for the EC object framework: a class (or struct) of a schema; enumerating it gives its properties,
// inherited ones first.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Schema
{
    public interface IECClass : IECType, IEnumerable<IECProperty>, IECCustomAttributeContainer, IExtensibleMetadata
    {
        IECClass BaseClass { get; }
        /// <summary>The base classes (none, or the one base class).</summary>
        IECClass[] BaseClasses { get; }
        bool IsStruct { get; set; }
        string DisplayLabel { get; set; }
        string Description { get; }
        bool HasBaseClasses { get; }
        bool IsCustomAttribute { get; set; }
        bool IsDomainClass { get; set; }
        void AddBaseClass (IECClass baseClass);
        IECSchema Schema { get; set; }
        void Add (IECProperty property);
        IECProperty this[string propertyName] { get; }
        /// <summary>The class's own (not inherited) property of that name; null when it has none.</summary>
        IECProperty FindLocalProperty (string propertyName);
        IECInstance CreateInstance ();
    }
}
