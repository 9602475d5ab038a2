// Stand-in for the EC UI framework: how a property grid sizes its splitter.
namespace Bentley.ECObjects.UI.MultiPropertyGrid
{
    public enum SplitterSizingType
    {
        Default = 0,
        ExcludeImageColumn = 1,
    }
}
