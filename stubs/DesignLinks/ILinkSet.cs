// Stand-in for the design-links framework: a set of links (a folder).
namespace Bentley.DesignLinks
{
    public interface ILinkSet : ILink
    {
        /// <summary>The number of links below the set whose target is not valid.</summary>
        int GetInvalidChildCount (int depth, bool checkTargets, bool stopAtFirst, bool recurse, ILinkValidation validation);
    }
}
