// Stand-in for the design-links framework: a link to a heading or bookmark of a word-processor document.
namespace Bentley.DesignLinks
{
    public interface IWordRegionLink : ILink, IWordRegionDescriptor
    {
        void SetMonikerString (string moniker);
        /// <summary>Sets the heading or bookmark; false when the name is empty.</summary>
        bool SetTarget (WordRegionType regionType, string targetName, int sequenceNumber);
    }
}
