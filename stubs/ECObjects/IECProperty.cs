// Stand-in for the EC object framework: a property of a class.
namespace Bentley.ECObjects.Schema
{
    public interface IECProperty
    {
        string Name { get; }
        IECType Type { get; }
        string DisplayLabel { get; set; }
        object MinimumValue { get; set; }
        /// <summary>Presentation metadata set on the property (the custom attributes the property pane reads).</summary>
        System.Collections.Generic.IDictionary<string, object> Attributes { get; }
    }
}
