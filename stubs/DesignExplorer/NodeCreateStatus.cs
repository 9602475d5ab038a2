// Stand-in for the design-explorer framework: how the creation of a node went.
namespace Bentley.DesignExplorer
{
    public enum NodeCreateStatus
    {
        STATUS_SUCCEED = 0,
        STATUS_NOT_HANDLED = 1,
        STATUS_FAILED = 2,
    }
}
