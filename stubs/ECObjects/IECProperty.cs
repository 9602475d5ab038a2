// Stand-in for the EC object framework: a property of a class.
namespace Bentley.ECObjects.Schema
{
    public interface IECProperty : IECCustomAttributeContainer, IExtensibleMetadata
    {
        string Name { get; }
        IECType Type { get; }
        /// <summary>The class the property was added to.</summary>
        IECClass ClassDefinition { get; }
        /// <summary>The base class's property of the same name that this one overrides; null when there is none.</summary>
        IECProperty BaseProperty { get; }
        string DisplayLabel { get; set; }
        object MinimumValue { get; set; }
        bool IsReadOnly { get; set; }
        string Description { get; set; }
        /// <summary>All custom attributes set on the property.</summary>
        Instance.IECInstance[] GetCustomAttributes ();
        System.Collections.Generic.IList<Instance.IECInstance> GetCustomAttributeList ();
        /// <summary>Presentation metadata set on the property (the custom attributes the property pane reads).</summary>
        System.Collections.Generic.IDictionary<string, object> Attributes { get; }
    }
}
