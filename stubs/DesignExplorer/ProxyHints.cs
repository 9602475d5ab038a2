// Stand-in for the design-explorer framework: how a node's proxy domain adapter's children join its own.
namespace Bentley.DesignExplorer
{
    public enum ProxyHints
    {
        AppendToOriginalChildren = 0,
        RemoveOriginalChildren = 1,
    }
}
