// Stand-in for the design-explorer framework: what a drop or paste does with the object.
namespace Bentley.DesignExplorer
{
    public enum DataObjectAcceptEffect
    {
        DropMove = 0,
        DropCopy = 1,
        DropLink = 2,
        Auto = 3,
    }
}
