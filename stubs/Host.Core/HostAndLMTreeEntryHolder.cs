// Stand-in for the host program: the pair the property manager shows a level-mask entry's properties for.
namespace Bentley.Internal.MicroStation
{
    public class HostAndLMTreeEntryHolder
    {
        public HostAndLMTreeEntryHolder (Bentley.Internal.MicroStation.Elements.Element hostElement, LMTreeEntry entry)
        {
            HostElement = hostElement;
            Entry = entry;
        }

        public Bentley.Internal.MicroStation.Elements.Element HostElement { get; private set; }

        public LMTreeEntry Entry { get; private set; }
    }
}
