// Stand-in for the host program: the element information tool; Get gives the open one (the stand-in opens none).
namespace Bentley.ElementInfo
{
    public class ElementInfo
    {
        internal static ElementInfo s_open;

        public static ElementInfo Get ()
        {
            return s_open;
        }
    }
}
