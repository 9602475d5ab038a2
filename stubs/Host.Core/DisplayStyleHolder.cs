// Stand-in for the host program: a display style: its name, number and icon name.
namespace Bentley.Internal.MicroStation
{
    public class DisplayStyleHolder
    {
        public DisplayStyleHolder (string name, int index, string iconName)
        {
            Name = name;
            Index = index;
            IconName = iconName;
        }

        public string Name { get; private set; }

        public int Index { get; private set; }

        public string IconName { get; private set; }

        public static string GetFromViewName ()
        {
            return "(From View)";
        }
    }
}
