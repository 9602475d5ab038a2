// Stand-in for the windowing/docking framework: one entry of a zone's child zones.
namespace Bentley.Windowing.Docking
{
    public class ChildZone
    {
        public ChildZone (Zone zone)
        {
            Zone = zone;
        }

        public Zone Zone { get; private set; }
    }
}
