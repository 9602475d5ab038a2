/*
 * Gives callers read-only access to an implementer's ModelRefNodeRegistry; no setter exists.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    public interface IModelRefRegistryHolder
    {
        ModelRefNodeRegistry RegistryModelRef { get; }
    }
}
