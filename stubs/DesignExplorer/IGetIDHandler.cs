// Stand-in for the design-explorer framework: what gives a node's id.
namespace Bentley.DesignExplorer
{
    public interface IGetIDHandler
    {
        string GetID (NavigatorNode nodeIn);
    }
}
