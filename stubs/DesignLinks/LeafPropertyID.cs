// Stand-in for the design-links framework: the properties of a link tree leaf that can be read as text.
namespace Bentley.DesignLinks
{
    public enum LeafPropertyID
    {
        SynchProblems = 0,
        ERRORMESSAGE = 1,
    }
}
