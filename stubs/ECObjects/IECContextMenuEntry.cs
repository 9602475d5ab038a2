// Stand-in for the EC property pane: one entry a context-menu provider adds to a menu.
namespace Bentley.ECObjects.UI
{
    public interface IECContextMenuEntry
    {
        string Name { get; }
        string DisplayLabel { get; }
        /// <summary>Higher priorities come first.</summary>
        int Priority { get; }
        bool Enabled { get; }
        bool BreakBefore { get; }
        bool BreakAfter { get; }
        /// <summary>The entry whose submenu holds this one; null for a top-level entry.</summary>
        IECContextMenuEntry ParentEntry { get; }
        /// <summary>Called when the user picks the entry.</summary>
        void OnSelected ();
    }
}
