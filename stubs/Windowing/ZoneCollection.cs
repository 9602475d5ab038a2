// Stand-in for the windowing/docking framework: a list of zones.
using System.Collections.ObjectModel;

namespace Bentley.Windowing.Docking
{
    public class ZoneCollection : Collection<Zone>
    {
    }
}
