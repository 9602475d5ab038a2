/*
 * Gives callers read-only access to an implementer's int-typed GenericRegistry.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    public interface IModelIDRegistryHolder
    {
        GenericRegistry<int> RegistryModelID { get; }
    }
}
