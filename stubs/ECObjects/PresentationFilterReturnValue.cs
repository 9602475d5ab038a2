// Stand-in for the EC object framework: what a presentation filter answers for one property.
namespace Bentley.ECObjects.UI
{
    public enum PresentationFilterReturnValue
    {
        Unknown = 0,
        UnDefined = 0,
        Hide = 1,
        Disable = 2,
    }
}
