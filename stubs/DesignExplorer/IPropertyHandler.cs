// Stand-in for the design-explorer framework: reads and writes a named property of a node as text.
namespace Bentley.DesignExplorer
{
    public interface IPropertyHandler
    {
        string GetPropertyString (NavigatorNode nodeIn, string propertyNameIn);
        bool SetPropertyString (NavigatorNode nodeIn, string propertyNameIn, string valueIn);
    }
}
