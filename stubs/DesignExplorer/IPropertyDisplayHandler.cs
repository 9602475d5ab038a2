// Stand-in for the design-explorer framework: the text a node shows for a named property.
namespace Bentley.DesignExplorer
{
    public interface IPropertyDisplayHandler
    {
        string GetPropertyDisplayString (NavigatorNode nodeIn, string propertyNameIn);
    }
}
