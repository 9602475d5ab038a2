// Stand-in for the EC property pane: the plain context-menu entry a provider adds; a subclass acts when picked.
namespace Bentley.ECObjects.UI
{
    public class ECContextMenuEntry : IECContextMenuEntry
    {
        public ECContextMenuEntry (string name, string displayLabel, int priority, bool enabled, bool breakBefore, bool breakAfter, IECContextMenuEntry parentEntry)
        {
            Name = name;
            DisplayLabel = displayLabel;
            Priority = priority;
            Enabled = enabled;
            BreakBefore = breakBefore;
            BreakAfter = breakAfter;
            ParentEntry = parentEntry;
        }

        public string Name { get; private set; }
        public string DisplayLabel { get; private set; }
        public int Priority { get; private set; }
        public bool Enabled { get; private set; }
        public bool BreakBefore { get; private set; }
        public bool BreakAfter { get; private set; }
        public IECContextMenuEntry ParentEntry { get; private set; }

        public virtual void OnSelected ()
        {
        }
    }
}
