// Stand-in for the host program: the kinds of text a string linkage holds.
namespace Bentley.Internal.MicroStation.Elements
{
    public enum StringLinkageType
    {
        Description = 1,
        Name = 2,
        Url = 3,
    }
}
