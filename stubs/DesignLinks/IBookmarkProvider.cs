// Stand-in for the design-links framework: a link whose target holds a bookmark tree (a virtual folder).
namespace Bentley.DesignLinks
{
    public interface IBookmarkProvider
    {
        bool IsBookmarkTreeVisibleFolder ();
        /// <summary>What tells the folder apart; null when it has none.</summary>
        string GetBookmarkTreeIdentifier ();
        /// <summary>The bookmark tree read from the target; null when it cannot be read.</summary>
        ILinkTree LoadBookmarkTree ();
    }
}
