// Stand-in for the design-links framework: what every bookmark provider answers alike in the stand-in (its tree is
// loaded fresh each time, is always harvested and may hold any link type). In the global namespace, so that callers
// see these members without importing the framework's namespace, as they see the interface's own.
using Bentley.DesignLinks;

public static class BookmarkProviderExtensions
{
    public static ILinkTree LoadBookmarkTree (this IBookmarkProvider provider, bool showProgress)
    {
        return provider.LoadBookmarkTree ();
    }

    public static bool IsBookmarkTreeCachedValueStale (this IBookmarkProvider provider)
    {
        return false;
    }

    /// <summary>Forgets the bookmark tree read last; the stand-in keeps none (each load reads the target again).</summary>
    public static void DiscardBookmarkTreeCachedValue (this IBookmarkProvider provider)
    {
    }

    public static bool IsBookmarkTreeHarvested (this IBookmarkProvider provider)
    {
        return true;
    }

    public static bool CanBookmarkTreeContainLinkTypeFilter (this IBookmarkProvider provider, LinkTypeFilter filter)
    {
        return null != filter;
    }
}
