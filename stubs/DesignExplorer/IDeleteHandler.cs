// Stand-in for the design-explorer framework: what deletes a node's object; Delete returns 0 on success.
namespace Bentley.DesignExplorer
{
    public interface IDeleteHandler
    {
        bool CanBeDeleted (NavigatorNode nodeIn);
        int Delete (NavigatorNode nodeIn);
    }
}
