// Stand-in for the design-explorer framework: where a dragged or pasted object goes relative to a node.
namespace Bentley.DesignExplorer
{
    public enum DataObjectAcceptLocation
    {
        CannotAccept = 0,
        Before = 1,
        After = 2,
        OnTo = 3,
        IntoBeginning = 4,
        IntoEnd = 5,
    }
}
