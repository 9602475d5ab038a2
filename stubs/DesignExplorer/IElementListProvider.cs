// Stand-in for the design-explorer framework: a provider that lists elements and tells when the list changes.
namespace Bentley.DesignExplorer
{
    public interface IElementListProvider
    {
        event ElementListChangedHandler ElementListChanged;
    }
}
