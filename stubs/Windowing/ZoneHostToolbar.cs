// Stand-in for the windowing/docking framework: the host zone of docked toolbars.
namespace Bentley.Windowing.Docking
{
    public class ZoneHostToolbar : ZoneHost
    {
        public ZoneHostToolbar (WindowManager manager) : base (manager, ZoneHostType.ToolbarHost)
        {
        }
    }
}
